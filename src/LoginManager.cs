using SA.Common.Pattern;
using Welrinor;

/// <summary>
/// The player's sign-in to the platform's game services. Until Initialize runs, the player counts as not connected.
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
	bool initialized;

	public bool IsConnected
	{
		get { return initialized && Singleton<UM_GameServiceManager>.Instance.IsConnected; }
	}

	public void Initialize()
	{
		initialized = true;
		Connect();
	}

	public void Connect()
	{
		Singleton<UM_GameServiceManager>.Instance.Connect();
	}
}
