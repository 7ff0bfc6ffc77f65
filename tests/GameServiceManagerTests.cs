using SA.Common.Pattern;
using Welrinor;
using Xunit;

public class GameServiceManagerTests : GameTest
{
	[Fact]
	public void SignedOutShowsNothingAndStartsAConnect()
	{
		GameServiceManager services = WelrinorSingleton<GameServiceManager>.Instance;
		UM_GameServiceManager gameServices = Singleton<UM_GameServiceManager>.Instance;

		// While signed out nothing is shown, the connection stays disconnected, and reports fail
		// without setting progress.
		services.ShowAchievementUI();

		Assert.Equal(UM_ConnectionState.DISCONNECTED, gameServices.ConnectionState);
		Assert.Empty(gameServices.ShownUI);
		Assert.False(services.ReportRich(10000));
		Assert.Equal(0f, gameServices.GetAchievementProgress(GameServiceManager.AchievementIds.RICH));
	}

	[Fact]
	public void SignedInShowsLeaderboardsAndUnlocksOneTierPerCall()
	{
		GameServiceManager services = WelrinorSingleton<GameServiceManager>.Instance;
		UM_GameServiceManager gameServices = Singleton<UM_GameServiceManager>.Instance;
		// The sign-in has to be accepted before the login manager starts, so that it connects.
		gameServices.SignInAccepted = true;
		WelrinorSingleton<LoginManager>.Instance.Initialize();

		services.ShowLeaderboardHighScoreUI();
		Assert.Equal(new[] { "Leaderboard:" + GameServiceManager.SCORE_LEADERBOARD_ID }, gameServices.ShownUI);

		// At 600 gems each call unlocks one tier and reveals the next; the third call finds
		// nothing new.
		Assert.True(services.ReportRich(600));
		Assert.Equal(100f, gameServices.GetAchievementProgress(GameServiceManager.AchievementIds.RICH));
		Assert.Equal(0f, gameServices.GetAchievementProgress(GameServiceManager.AchievementIds.RICHER));
		Assert.True(services.ReportRich(600));
		Assert.False(services.ReportRich(600));
		Assert.Equal(new[] { GameServiceManager.AchievementIds.RICHER, GameServiceManager.AchievementIds.RICHEST }, gameServices.Revealed);

		Assert.True(services.ReportAllLevelAchievements(GameServiceManager.AchievementValues.DAMPSWAMP));
		Assert.True(services.ReportAllLevelAchievements(GameServiceManager.AchievementValues.DAMPSWAMP));
		Assert.False(services.ReportAllLevelAchievements(GameServiceManager.AchievementValues.DAMPSWAMP));
		// Index 3 is the second reveal from the level achievements, after RICHER and RICHEST from
		// the gem tiers.
		Assert.Equal(GameServiceManager.AchievementIds.FROSTYVALLEY, gameServices.Revealed[3]);
		Assert.True(GameServiceManager.AchievementValues.IsAchivementLevel(GameServiceManager.AchievementValues.CHILLYMOUNTAINS));
	}
}
