/*
 * Wraps UM_GameServiceManager for leaderboards and achievements, gating each call on
 * LoginManager's connection state. The Show methods go through PromptConnect, which starts a login
 * and skips the UI when not connected. The Report methods walk a tier list through
 * SubmitAchievement joined by short-circuiting ||, so each call unlocks at most one achievement
 * and reveals the tier after it.
 */
using UnityEngine;
using Welrinor;
using SA.Common.Pattern;

public class GameServiceManager : WelrinorSingleton<GameServiceManager> 
{
	public const string SCORE_LEADERBOARD_ID = "LevelScore";

	/// <summary>
	/// Empty; Loader still calls it during LoadData, which touches this singleton's Instance.
	/// </summary>
	public void Initialize() {}

	public void ShowLeaderboardsUI()
	{
		if (PromptConnect())
		{
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI(); // leaderboards
		}
	}

	public void ShowLeaderboardHighScoreUI()
	{
		if (PromptConnect())
		{
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(SCORE_LEADERBOARD_ID); // leaderboards
		}
	}

	public void ShowAchievementUI()
	{
		if (PromptConnect())
		{
			Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI(); // achievements
		}
	}
		
	/// <summary>
	/// Tiers are tried lowest first, and the first one whose threshold is met and whose progress is
	/// below 100 is unlocked, which ends the chain. For example, with 600 gems and Rich already
	/// complete, Rich fails Check and Richer passes, so Richer is unlocked, Richest is revealed and
	/// the method returns true. A player past several thresholds therefore needs one call per tier.
	/// </summary>
	public bool ReportRich(int gems)
	{
		if (!WelrinorSingleton<LoginManager>.Instance.IsConnected)
		{
			return false;
		}

		return SubmitAchievement(gems, AchievementValues.RICH, AchievementIds.RICH, AchievementIds.RICHER)
		|| SubmitAchievement(gems, AchievementValues.RICHER, AchievementIds.RICHER, AchievementIds.RICHEST)
		|| SubmitAchievement(gems, AchievementValues.RICHEST, AchievementIds.RICHEST);
	}

	/// <summary>
	/// Same one-unlock-per-call walk over the map thresholds. For example, level 130 with
	/// LeafyForest and DampSwamp complete unlocks FrostyValley and reveals FiestaInMarket.
	/// </summary>
	public bool ReportAllLevelAchievements(int level)
	{
		if (!WelrinorSingleton<LoginManager>.Instance.IsConnected)
		{
			return false;
		}

		return SubmitAchievement(level, AchievementValues.LEAFYFOREST, AchievementIds.LEAFYFOREST, AchievementIds.DAMPSWAMP)
			|| SubmitAchievement(level, AchievementValues.DAMPSWAMP, AchievementIds.DAMPSWAMP, AchievementIds.FROSTYVALLEY)
			|| SubmitAchievement(level, AchievementValues.FROSTYVALLEY, AchievementIds.FROSTYVALLEY, AchievementIds.FIESTAINMARKET)
			|| SubmitAchievement(level, AchievementValues.FIESTAINMARKET, AchievementIds.FIESTAINMARKET, AchievementIds.TOWNMARKET)
			|| SubmitAchievement(level, AchievementValues.TOWNMARKET, AchievementIds.TOWNMARKET, AchievementIds.COLDMOTEL)
			|| SubmitAchievement(level, AchievementValues.COLDMOTEL, AchievementIds.COLDMOTEL, AchievementIds.SUNKINSWAMP)
			|| SubmitAchievement(level, AchievementValues.SUNKINSWAMP, AchievementIds.SUNKINSWAMP, AchievementIds.WINDYMILLS)
			|| SubmitAchievement(level, AchievementValues.WINDYMILLS, AchievementIds.WINDYMILLS, AchievementIds.CHILLYMOUNTAINS)
			|| SubmitAchievement(level, AchievementValues.CHILLYMOUNTAINS, AchievementIds.CHILLYMOUNTAINS);
	}

	public class AchievementIds
	{
		public const string LEAFYFOREST = "LeafyForest";
		public const string DAMPSWAMP = "DampSwamp";
		public const string FROSTYVALLEY = "FrostyValley";
		public const string FIESTAINMARKET = "FiestaInMarket";
		public const string TOWNMARKET = "TownMarket";
		public const string COLDMOTEL = "ColdMotel";
		public const string SUNKINSWAMP = "SunkInSwamp";
		public const string WINDYMILLS = "WindyMills";
		public const string CHILLYMOUNTAINS = "ChillyMountains";

		public const string RICH = "Rich";
		public const string RICHER = "Richer";
		public const string RICHEST = "Richest";
		public const string DUCKHUNT = "DuckHunt";
	}

	public class AchievementValues
	{
		public const int LEAFYFOREST = 18;
		public const int DAMPSWAMP = 73;
		public const int FROSTYVALLEY = 130;
		public const int FIESTAINMARKET = 188;
		public const int TOWNMARKET = 234;
		public const int COLDMOTEL = 288;
		public const int SUNKINSWAMP = 356;
		public const int WINDYMILLS = 429;
		public const int CHILLYMOUNTAINS = 496;

		public const int RICH = 100;
		public const int RICHER = 500;
		public const int RICHEST = 5000;

		/// <summary>
		/// Matches only the exact threshold levels, so 73 returns true and 74 returns false.
		/// </summary>
		public static bool IsAchivementLevel(int levelId)
		{
			return levelId == LEAFYFOREST
				|| levelId == DAMPSWAMP
				|| levelId == FROSTYVALLEY
				|| levelId == FIESTAINMARKET
				|| levelId == TOWNMARKET
				|| levelId == COLDMOTEL
				|| levelId == SUNKINSWAMP
				|| levelId == WINDYMILLS
				|| levelId == CHILLYMOUNTAINS;
		}
	}

	/// <summary>
	/// The next tier is revealed only when this tier unlocks; the top tier passes no nextId.
	/// </summary>
	bool SubmitAchievement(int value, int achValue, string achId, string nextId = null)
	{
		if (value >= achValue && Check(achId))
		{
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(achId);

			if (!string.IsNullOrEmpty(nextId))
			{
				Singleton<UM_GameServiceManager>.Instance.RevealAchievement(nextId);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Progress below 100 counts as not yet earned. The connection is tested here as well as in the
	/// Report methods.
	/// </summary>
	bool Check(string id)
	{
		return WelrinorSingleton<LoginManager>.Instance.IsConnected 
			&& Singleton<UM_GameServiceManager>.Instance.GetAchievementProgress(id) < 100;
	}

	/// <summary>
	/// When disconnected, it starts Connect and returns false, so the requested UI does not open on
	/// that call; the caller has to run again after login.
	/// </summary>
	bool PromptConnect()
	{
		if (!WelrinorSingleton<LoginManager>.Instance.IsConnected)
		{
			WelrinorSingleton<LoginManager>.Instance.Connect();

			return false;
		}

		return true;
	}
}
