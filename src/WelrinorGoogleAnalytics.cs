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

	public void SendEventHit(string category, string action, string label)
	{
		client.SendEventHit(category, action, label);
	}

	/// <summary>
	/// The highest level the player has unlocked, which the hits are read against.
	/// </summary>
	public int GetMaxLevel()
	{
		return LevelPlayerPrefs.GetMaxUnlockedLevel();
	}
}
