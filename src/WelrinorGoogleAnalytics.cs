using Welrinor;

/// <summary>
/// The game's Google Analytics, sent through the plug-in's client.
/// </summary>
public class WelrinorGoogleAnalytics : WelrinorSingleton<WelrinorGoogleAnalytics>
{
	readonly SA.Analytics.Google.Client client = new SA.Analytics.Google.Client();

	public static SA.Analytics.Google.Client Client
	{
		get { return Instance.client; }
	}

	public void Initialize()
	{
	}
}
