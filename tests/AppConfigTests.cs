using UnityEngine;
using Welrinor;
using Xunit;

public class AppConfigTests : GameTest
{
	[Fact]
	public void ArrowLengthsShrinkWithTheLevelAndBonusLevelsGetTheLongest()
	{
		Assert.Equal(24, AppConfig.GetArrowLength(199));
		Assert.Equal(20, AppConfig.GetArrowLength(200));
		Assert.Equal(16, AppConfig.GetArrowLength(1500));
		Assert.Equal(14, AppConfig.GetArrowExtenderLength(5));
		Assert.Equal(7, AppConfig.GetArrowExtenderLength(99));
		Assert.Equal(6, AppConfig.GetArrowExtenderLength(100));
		Assert.Equal(2, AppConfig.GetArrowExtenderLength(1000));

		// As a bonus level, 1500 gets the longest values, 24 and 14; the finally block puts level
		// 1 back for the other tests.
		GlobalData.SetCurrentLevel(1500, true);
		try
		{
			Assert.Equal(24, AppConfig.GetArrowLength(1500));
			Assert.Equal(14, AppConfig.GetArrowExtenderLength(1500));
		}
		finally
		{
			GlobalData.SetCurrentLevel(1);
		}
	}

	[Fact]
	public void TimersScaleWithTheHighestUnlockedLevel()
	{
		LevelPlayerPrefs.SetUnlock(40);
		// With 40 unlocked, gift times are 0.6 times their base; with 300, the factor is 1.2.
		Assert.Equal(0.6f * 750, AppConfig.GetLocalGiftTime(2), 3);
		Assert.Equal(0.6f * 1100, AppConfig.GetLocalGiftTime(9), 3);

		LevelPlayerPrefs.SetUnlock(300);
		Assert.Equal(4320f, AppConfig.GetBonusLevelTime(), 3);
		Assert.Equal(1.2f * 450, AppConfig.GetLocalGiftTime(0), 3);
	}

	[Fact]
	public void PriceFactorMultipliesServerGemsAndMoneySpent()
	{
		PlayerPrefs.SetInt("Gems", 500);
		PlayerPrefs.SetInt("LocalAnalytics.DollarsInAppPurchase", 100);
		Assert.Equal(1.6f, AppConfig.ConfigAdjustFactor, 3);

		// Money spent counts only once LocalAnalytics is initialized, so 1.6 becomes 3.52.
		WelrinorSingleton<LocalAnalytics>.Instance.Initialize();
		Assert.Equal(3.52f, AppConfig.ConfigAdjustFactor, 3);

		WelrinorSingleton<ConfigDownloader>.Instance.config = new ConfigDownloader.Config { setting = new ConfigDownloader.Setting { Adjust = 5f } };
		// An Adjust of 5 only doubles the factor; 0.1 with no gems or spending gives 0.5.
		Assert.Equal(2f * 3.52f, AppConfig.ConfigAdjustFactor, 3);

		PlayerPrefs.SetInt("Gems", 0);
		PlayerPrefs.SetInt("LocalAnalytics.DollarsInAppPurchase", 0);
		WelrinorSingleton<ConfigDownloader>.Instance.config.setting.Adjust = 0.1f;
		Assert.Equal(0.5f, AppConfig.ConfigAdjustFactor, 3);
	}

	[Fact]
	public void BaseRewardPerProductAndNothingForAnUnknownOne()
	{
		Assert.Equal(250, AppConfig.GetOrigRewardNumber("GemMedium").Gold);
		Assert.Equal(new[] { 5, 25, 25, 25 }, AppConfig.GetOrigRewardNumber("PremiumPack").Boosts);
		Assert.Equal(new[] { 3, 11, 11, 25 }, AppConfig.GetOrigRewardNumber("IndependencePack").Boosts);

		BillingManager.Currency levelUp = AppConfig.GetOrigRewardNumber("LevelUp2");
		Assert.Equal(0, levelUp.Gold);
		Assert.Empty(levelUp.Boosts);
		// LevelUp2 is known and rewards nothing, so unlike GemHuge it logs no error.
		Assert.Empty(logs);

		BillingManager.Currency unknown = AppConfig.GetOrigRewardNumber("GemHuge");
		Assert.Equal(0, unknown.Gold);
		Assert.Empty(unknown.Boosts);
		Assert.Equal(new[] { "Error: Unknown product id: GemHuge" }, logs);
	}

	[Fact]
	public void BirdSpeedStepsUpWithTheLevel()
	{
		Assert.Equal(1, AppConfig.GetBirdSpeed(49));
		Assert.Equal(2, AppConfig.GetBirdSpeed(50));
		Assert.Equal(3, AppConfig.GetBirdSpeed(449));
		Assert.Equal(4, AppConfig.GetBirdSpeed(450));
	}
}
