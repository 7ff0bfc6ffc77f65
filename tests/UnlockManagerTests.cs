/*
 * Checks that UnlockManager derives what the player has unlocked from the highest unlocked level
 * saved through LevelPlayerPrefs. Each test saves a level, then calls Initialize on the shared
 * singleton so it reads that value. The tests cover item unlocks, one-time unlock notices, gates
 * and regions, boss rewards and ad thresholds. Static state changed by a test (current level,
 * new-unlock level, test flag, ad tier) is set back so later tests start from defaults.
 */
using UnityEngine;
using Welrinor;
using Xunit;

public class UnlockManagerTests : GameTest
{
	/// <summary>
	/// The unlock must be saved before Initialize, because the singleton reads the saved level when
	/// it initializes.
	/// </summary>
	static UnlockManager Unlocked(int maxLevel)
	{
		LevelPlayerPrefs.SetUnlock(maxLevel);
		UnlockManager manager = WelrinorSingleton<UnlockManager>.Instance;
		manager.Initialize();
		return manager;
	}

	[Fact]
	public void ItemsUnlockAgainstTheHighestUnlockedLevel()
	{
		UnlockManager manager = Unlocked(45);

		// At level 45 the second character, second minion, arrow boost, pink fly-away bird and
		// background creature 8 are expected to be unlocked; the next tier of each is not.
		Assert.True(manager.IsUnlocked(CharacterTheme.PlrCharacter_2));
		Assert.False(manager.IsUnlocked(CharacterTheme.PlrCharacter_3));
		Assert.True(manager.IsUnlocked(EnemyTheme.Minion_Second));
		Assert.False(manager.IsUnlocked(EnemyTheme.Minion_Third));
		Assert.False(manager.IsUnlocked(EnemyTheme.MiniBoss));
		Assert.True(manager.IsUnlocked(BoostType.Arrow));
		Assert.False(manager.IsUnlocked(BoostType.Splash));
		Assert.True(manager.IsUnlocked(RescueBirdTheme.FlyAway_Bird_Pink));
		Assert.False(manager.IsUnlocked(RescueBirdTheme.Attacking_Bird_Second));
		Assert.True(manager.IsUnlocked(Animals.Bg_Creature_8));
	}

	[Fact]
	public void WhatUnlocksOnALevelIsShownOnceOnlyWhenAsked()
	{
		UnlockManager manager = Unlocked(45);

		// The plain call reports the arrow boost for level 30, but passing true for the same level
		// then returns None, while the flag still yields the character for level 45.
		Assert.Equal(BoostType.Arrow, manager.ToUnlockBoost(30));
		Assert.Equal(BoostType.None, manager.ToUnlockBoost(30, true));
		Assert.Equal(CharacterTheme.PlrCharacter_2, manager.ToUnlockCharacterTheme(45, true));
		Assert.Equal(EnemyTheme.Minion_Second, manager.ToUnlockDragonTheme(40));
		Assert.Equal(Animals.Bg_Creature_5, manager.ToUnlockAnimal(43));
		// Animal 5 is named as unlocking at level 43, yet IsAnyAnimalUnlocking(43) is expected to
		// be false.
		Assert.False(manager.IsAnyAnimalUnlocking(43));
		Assert.Equal(RescueBirdTheme.None, manager.ToUnlockBabyBirdTheme(0));
		Assert.Equal(BoostType.None, manager.ToUnlockBoost(31));
	}

	[Fact]
	public void GatesRegionsAndCameraLockFollowTheWorlds()
	{
		UnlockManager manager = Unlocked(45);

		Assert.True(manager.IsGateUnlocked(1));
		Assert.False(manager.IsGateUnlocked(2));
		Assert.False(manager.IsGateUnlocked(-1));
		// A negative gate index returns false and writes an error to the collected log.
		Assert.Contains("Error: Invalid gate index: -1", logs);
		// Levels 1 to 20 map to region 0 and level 21 starts region 1. With the max at 45, region
		// 2 is the first locked one and the camera locks at 60.
		Assert.Equal(0, manager.GetMyRegion(20));
		Assert.Equal(1, manager.GetMyRegion(21));
		Assert.Equal(2, manager.GetFirstLockedGateRegion());
		Assert.Equal(60, manager.GetCamLockLevel());

		Assert.False(manager.IsAnyGateToUnlock());
		// Raising the save to 61 and marking 61 as newly unlocked makes gate 2 report as
		// unlocking. The static is set back to 0 because it outlives the test.
		LevelPlayerPrefs.SetUnlock(61);
		LevelSelectController.NewUnlockedLevel = 61;
		Assert.True(manager.AmUnlocking(2));
		Assert.Equal(2, manager.GetUnlockingGateRegion());
		LevelSelectController.NewUnlockedLevel = 0;
	}

	[Fact]
	public void AFreshSaveCountsLevelOneAsReached()
	{
		UnlockManager manager = WelrinorSingleton<UnlockManager>.Instance;
		manager.Initialize();

		// With nothing saved, level 1 counts as reached, so only the first character can be picked
		// and the camera locks at 20.
		Assert.Equal(1, manager.MaxLevelUnlocked);
		Assert.Equal(CharacterTheme.PlrCharacter_1, manager.GetRandomUnlockedCharacter());
		Assert.Equal(20, manager.GetCamLockLevel());
	}

	[Fact]
	public void BossRewardOnlyOnTheNewestDoubleBossLevel()
	{
		UnlockManager manager = Unlocked(300);

		GlobalData.SetCurrentLevel(299);
		// Level 299 is not eligible and level 200 pays 0. The newest level, 300, pays 10 to 14,
		// and level 1300 pays 20 to 24.
		Assert.False(manager.IsEligible_ForBossReward());
		GlobalData.SetCurrentLevel(200);
		Assert.Equal(0, manager.Get_MainBossReward());
		GlobalData.SetCurrentLevel(300);
		Assert.InRange(manager.Get_MainBossReward(), 10, 14);

		LevelPlayerPrefs.SetUnlock(1300);
		GlobalData.SetCurrentLevel(1300);
		Assert.InRange(manager.Get_MainBossReward(), 20, 24);
		// The current level is global, so it is returned to 1.
		GlobalData.SetCurrentLevel(1);
	}

	[Fact]
	public void PayingOrHighTierPlayersSeeAdsLater()
	{
		// With tier 0 and no recorded purchase, the ad threshold equals AD_LEVEL. A tier of 5 or
		// any recorded purchase raises it to DRAGON_DOUBLE_BOSS_GAP.
		Assert.Equal(UnlockManager.AD_LEVEL, UnlockManager.MIN_LEVEL_FOR_AD);

		WelrinorSingleton<AdvManager>.Instance.GlobalTierValue = 5;
		Assert.Equal(UnlockManager.DRAGON_DOUBLE_BOSS_GAP, UnlockManager.MIN_LEVEL_FOR_AD);

		// The tier is cleared first so the next assert isolates the purchase path.
		WelrinorSingleton<AdvManager>.Instance.GlobalTierValue = 0;
		PlayerPrefs.SetInt("LocalAnalytics.DollarsInAppPurchase", 1);
		Assert.Equal(UnlockManager.DRAGON_DOUBLE_BOSS_GAP, UnlockManager.MIN_LEVEL_FOR_AD);
	}

	[Fact]
	public void TestBuildsMeetEveryEnemyInTheFirstFiveLevels()
	{
		// With the test flag on, level 4 already unlocks the mini boss and the boss unlocks at
		// level 5. The flag is static, so finally always turns it off.
		AppConfig.TEST = true;
		try
		{
			UnlockManager manager = Unlocked(4);
			Assert.True(manager.IsUnlocked(EnemyTheme.MiniBoss));
			Assert.False(manager.IsUnlocked(EnemyTheme.Boss));
			Assert.False(manager.IsUnlocked(EnemyTheme.Random));
			Assert.Equal(EnemyTheme.Boss, manager.ToUnlockDragonTheme(5));
		}
		finally
		{
			AppConfig.TEST = false;
		}
	}
}
