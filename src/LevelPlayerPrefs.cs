using System;
using UnityEngine;

/// <summary>
/// The player's progress through the levels, kept in PlayerPrefs.
/// </summary>
public static class LevelPlayerPrefs
{
	const string MAX_UNLOCKED_LEVEL_KEY = "MaxUnlockedLevel";
	const string STARS_KEY = "Stars_";
	const string SCORE_KEY = "Score_";

	/// <summary>
	/// 0 on a fresh save, before any level is unlocked.
	/// </summary>
	public static int GetMaxUnlockedLevel()
	{
		return PlayerPrefs.GetInt(MAX_UNLOCKED_LEVEL_KEY, 0);
	}

	/// <summary>
	/// The stars won on each level up to the highest unlocked one.
	/// </summary>
	public static int GetTotalStars()
	{
		int total = 0;
		for (int level = 1; level <= GetMaxUnlockedLevel(); level++)
			total += PlayerPrefs.GetInt(STARS_KEY + level, 0);
		return total;
	}

	/// <summary>
	/// Raised when the highest unlocked level rises.
	/// </summary>
	public static event Action OnMaxLevelUpdate;

	public static void SetUnlock(int level)
	{
		if (level <= GetMaxUnlockedLevel())
			return;
		PlayerPrefs.SetInt(MAX_UNLOCKED_LEVEL_KEY, level);
		if (OnMaxLevelUpdate != null)
			OnMaxLevelUpdate();
	}

	/// <summary>
	/// Locks the level and every level above it.
	/// </summary>
	public static void DeleteUnlock(int level)
	{
		if (level <= GetMaxUnlockedLevel())
			PlayerPrefs.SetInt(MAX_UNLOCKED_LEVEL_KEY, Mathf.Max(0, level - 1));
	}

	public static void SetScore(int level, int score)
	{
		PlayerPrefs.SetInt(SCORE_KEY + level, score);
	}

	public static void DeleteScore(int level)
	{
		PlayerPrefs.DeleteKey(SCORE_KEY + level);
	}
}
