using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// The level being played and the levels' configuration.
/// </summary>
public static class GlobalData
{
	const string LEVELS_CONFIG_PATH = "MapData/GameLevelsConfig";

	static int currentLevel = 1;
	static bool bonusLevel;
	static Dictionary<int, string[]> levelsConfig;

	/// <summary>
	/// Reads the levels' configuration (a CSV with a header row, one row per level, the level number first) once, or
	/// again when asked to reload: the one downloaded from the cloud while that is allowed, else the one shipped.
	/// </summary>
	public static void LoadLevelData(bool reload = true)
	{
		if (levelsConfig != null && !reload)
			return;

		levelsConfig = new Dictionary<int, string[]>();
		string downloaded = WelrinorSingleton<LevelsConfigDownloader>.Instance.CanLoadFromCloud ? WelrinorSingleton<LevelsConfigDownloader>.Instance.GetDownloadedConfig() : null;
		string[] lines = (downloaded ?? Resources.Load<TextAsset>(LEVELS_CONFIG_PATH).text).Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] columns = lines[i].Trim().Split(',');
			int level;
			if (int.TryParse(columns[0], out level))
				levelsConfig[level] = columns;
		}
		WelrinorLog.Info("Level data loaded: " + levelsConfig.Count + " levels");
	}

	public static int GetCurrentLevel()
	{
		return currentLevel;
	}

	public static void SetCurrentLevel(int level, bool isBonusLevel = false)
	{
		currentLevel = level;
		bonusLevel = isBonusLevel;
	}

	public static bool IsBonusLevel()
	{
		return bonusLevel;
	}

	/// <summary>
	/// Every DRAGON_DOUBLE_BOSS_GAP-th level (of the current level when 0) has the two bosses.
	/// </summary>
	public static bool IsDragonDoubleBossLevel(int level = 0)
	{
		if (level == 0)
			level = currentLevel;
		return level > 0 && level % UnlockManager.DRAGON_DOUBLE_BOSS_GAP == 0;
	}

	/// <summary>
	/// A dragon comes every DRAGON_GAP-th level and every DRAGON_MINI_BOSS_GAP-th level.
	/// </summary>
	public static bool IsDragonLevel()
	{
		return currentLevel > 0 && (currentLevel % UnlockManager.DRAGON_GAP == 0 || currentLevel % UnlockManager.DRAGON_MINI_BOSS_GAP == 0);
	}
}
