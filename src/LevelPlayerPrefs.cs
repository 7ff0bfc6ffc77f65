using UnityEngine;

/// <summary>
/// The player's progress through the levels, kept in PlayerPrefs.
/// </summary>
public static class LevelPlayerPrefs
{
	const string MAX_UNLOCKED_LEVEL_KEY = "MaxUnlockedLevel";

	/// <summary>
	/// 0 on a fresh save, before any level is unlocked.
	/// </summary>
	public static int GetMaxUnlockedLevel()
	{
		return PlayerPrefs.GetInt(MAX_UNLOCKED_LEVEL_KEY, 0);
	}

	public static void SetUnlock(int level)
	{
		if (level > GetMaxUnlockedLevel())
			PlayerPrefs.SetInt(MAX_UNLOCKED_LEVEL_KEY, level);
	}
}
