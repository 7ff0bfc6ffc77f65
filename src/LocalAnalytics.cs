using UnityEngine;
using Welrinor;

/// <summary>
/// What the game keeps on this device about its player: the sessions played and the dollars spent in the store.
/// </summary>
public class LocalAnalytics : WelrinorSingleton<LocalAnalytics>
{
	const string SESSIONS_KEY = "LocalAnalytics.Sessions";
	const string DOLLARS_KEY = "LocalAnalytics.DollarsInAppPurchase";

	/// <summary>
	/// Counts this start as a session.
	/// </summary>
	public void Initialize()
	{
		PlayerPrefs.SetInt(SESSIONS_KEY, PlayerPrefs.GetInt(SESSIONS_KEY, 0) + 1);
	}

	/// <summary>
	/// A fresh user is in the first session of the install and has not unlocked maxLevel yet.
	/// </summary>
	public bool IsNewFreshUser(int maxLevel)
	{
		return PlayerPrefs.GetInt(SESSIONS_KEY, 0) <= 1 && LevelPlayerPrefs.GetMaxUnlockedLevel() < maxLevel;
	}

	public long GetDollarsInAppPurchase()
	{
		return PlayerPrefs.GetInt(DOLLARS_KEY, 0);
	}
}
