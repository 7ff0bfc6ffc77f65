/*
 * Decides when each game feature, theme, boost and background animal becomes available, by
 * comparing fixed level thresholds with the player's highest unlocked level. Initialize must run
 * first: it fills the item-to-level maps, builds level-to-item reverse maps, and lists the gate
 * levels that open each 20-level world. The IsUnlocked checks read the forward maps. The ToUnlock
 * methods use the reverse maps to report which item a given level introduces. The gate and region
 * queries read the gate list and compare it with MaxLevelUnlocked and
 * LevelSelectController.NewUnlockedLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welrinor;
using UnityEngine;

/// <summary>
/// Pairs a level with a bubble type, as one entry of UnlockManager.newBalls.
/// </summary>
public class NewBall
{
	public NewBall(int level, BubbleType type)
	{
		Level = level;
		Type = type;
	}
	public int Level;
	public BubbleType Type;
	
}

public class UnlockManager : WelrinorSingleton<UnlockManager> {

	/// <summary>
	/// Evaluated on every read. It returns DRAGON_DOUBLE_BOSS_GAP (100) for a player with an in-app
	/// purchase amount above zero or a GlobalTierValue of 5 or more, and AD_LEVEL (11) for everyone
	/// else.
	/// </summary>
	public static int MIN_LEVEL_FOR_AD => WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() > 0 || WelrinorSingleton<AdvManager>.Instance.GlobalTierValue >= 5 ? DRAGON_DOUBLE_BOSS_GAP : AD_LEVEL;

	public const float AD_INITIAL_DELAY = 1f;
	
	public const int SaleButtonUnlockLevel = 5;
	public const int ShowAdMapPopup = 8;
	public const int LocalGiftUnlockLevel = 9;
	public const int InAppProductUnlockLevel = 11;
	public const int SpinWheelUnlockLevel = 15;
	public const int QuestUnlockLevel = SpinWheelUnlockLevel;
	
	public const int MIN_COLOR_SHUFFLE_LEVEL = 25;
	public const int FB_INVITE_LEVEL = 23;
	public const int SOCIAL_REWARD_LEVEL = 50;

	public const int REWARDED_VIDEO_BUTTON_LEVEL = 24;
	public const int MIN_FB_INVITE_POPUP_LEVEL = 10;
	public const int MIN_FB_CONNECT_POPUP_LEVEL = 399;
	public const int CrossPromoteLevelGame = 21;
	public const int DIRECT_APP_STORE_LEVEL = 41;
	public const int GOOGLE_EXTERNAL_PERMISSION_LEVEL = 31;
	
	public static readonly List<int> IOS_NATIVE_RATE_LEVELS = new List<int>(new[]{ 20, 60, 100, 200, 300, 400, 500, 600, 750, 900, 1050, 1200, 1400, 1600, 1800, 2000 });
	public static readonly Dictionary<int, int> LEVEL_TIPS = new Dictionary<int, int>() {
		{ 171, 0 },
	};
	
	
	//RATE US
	public const int AD_LEVEL = 11;
	public const int CrossPromoteLevelMap = 16;
	/// <summary>
	/// The first rate level is tied to CrossPromoteLevelGame (21), so changing that constant also
	/// moves this entry.
	/// </summary>
	public static readonly List<int> RATE_LEVELS = new List<int>(new[]{ CrossPromoteLevelGame, 61, 101, 201, 301, 501, 751, 1201, 1401, 1801, 2000 });

	public const int NO_ADS_OBJECT_LEVEL = 0;
	/// <summary>
	/// The first welcome pack level is tied to MIN_FB_INVITE_POPUP_LEVEL (10).
	/// </summary>
	public static readonly List<int> WELCOME_PACK_LEVEL = new List<int>(new[]{ MIN_FB_INVITE_POPUP_LEVEL, 22});
	
	public const int WORLD_SIZE = 20;
	public const int UNIQUE_WORLDS = 20;

	public const float WORLD_SPRITE_SIZE = 15.36004f;

	//DRAGON
	public const int DRAGON_GAP = 20;

	public const int DRAGON_MINI_BOSS_GAP = 50;
	
	public const int DRAGON_DOUBLE_BOSS_GAP = 100;
	
	public Dictionary<RescueBirdTheme, int> babyBirdThemeUnlockMap;
	private Dictionary<int, RescueBirdTheme> babyBirdThemeUnlockReverseMap; //key: level index, value: enum

	public Dictionary<CharacterTheme, int> characterThemeUnlockMap;
	private Dictionary<int, CharacterTheme> characterThemeUnlockReverseMap;
	
	public Dictionary<EnemyTheme, int> dragonThemeUnlockMap;
	private Dictionary<int, EnemyTheme> dragonThemeUnlockReverseMap;
	
	public  Dictionary<Animals, int> animalUnlockMap;
	private Dictionary<int, Animals> animalUnlockReverseMap;
	
	public Dictionary<BoostType, int> boostUnlockMap;
	private Dictionary<int, BoostType> boostUnlockReverseMap;

	/// <summary>
	/// The stored level is clamped to 1..MAXLEVEL, so a stored 0 reads as 1, and any entry mapped
	/// to level 0 or 1 always counts as unlocked.
	/// </summary>
	public int MaxLevelUnlocked => Mathf.Clamp(LevelPlayerPrefs.GetMaxUnlockedLevel(), 1, BranchPairSetup.MAXLEVEL);

	private List<int> gateLevels = new List<int>();

	public List<NewBall> newBalls = new List<NewBall>();
	
	public void Initialize()
	{
		// Gate i sits at 20*(i+1)+1, the first level of the next world. With MAXLEVEL 400, size is
		// 21 and the gates run 21, 41, ... 421, so the last gate always lies beyond MAXLEVEL.
		int size = (BranchPairSetup.MAXLEVEL / WORLD_SIZE) + 1;

		for (int i = 1; i <= size; i++)
		{
			ValidateEditor(WORLD_SIZE * i + 1);
			gateLevels.Add(WORLD_SIZE * i + 1);
		}
		
		//EDIT THESE MAPS, as well as the functions below as needed.
		//YOU CAN CHANGE VALUES TO INTS TO LOCK THINGS UNTIL THE PASSED LEVEL STRICTLY --- OR MAKE A HUGE INT TO NEVER UNLOCK
		
		characterThemeUnlockMap = new Dictionary<CharacterTheme, int> {
			{ CharacterTheme.Random, 0 },
			{ CharacterTheme.PlrCharacter_1, 0 },
			{ CharacterTheme.PlrCharacter_2, 45 },
			{ CharacterTheme.PlrCharacter_3, 200 },
			{ CharacterTheme.PlrCharacter_4, 300 },
			{ CharacterTheme.PlrCharacter_5, 99951 },
			{ CharacterTheme.PlrCharacter_6, 99961 },
			{ CharacterTheme.PlrCharacter_7, 99971 },
		};
		
		dragonThemeUnlockMap = new Dictionary<EnemyTheme, int> {
			{ EnemyTheme.Random, 0 },
			{ EnemyTheme.Minion_First, 1 * DRAGON_GAP },
			{ EnemyTheme.Minion_Second, 2 * DRAGON_GAP },
			{ EnemyTheme.Minion_Third, 3 * DRAGON_GAP },
			{ EnemyTheme.Boss, DRAGON_DOUBLE_BOSS_GAP},
		};
		
		boostUnlockMap = new Dictionary<BoostType, int> {
			{ BoostType.Bomb, 7 },
			{ BoostType.Magic, 8 },
			{ BoostType.Arrow, 30 },
			{ BoostType.Splash, 56 },
			{ BoostType.Fireball, 76 },
			{ BoostType.PlusBalls, 249},
			{ BoostType.Snake, 349},
			{ BoostType.ThreeBubbles, 9995 },
			{ BoostType.PeekUp, 9999 } ,
		};
		
		babyBirdThemeUnlockMap = new Dictionary<RescueBirdTheme, int> {
			{ RescueBirdTheme.Attacking_Bird_First, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Pink, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Green, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Yellow, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Purple, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Blue, 0 },
			{ RescueBirdTheme.FlyAway_Bird_Red, 0 },
			{ RescueBirdTheme.Attacking_Bird_Second, 9998 },
			{ RescueBirdTheme.Bird_DarkGreen_Obsolete, 9997},
			{ RescueBirdTheme.Bird_LightGreen_Obsolete, 9996},
		};
		
		animalUnlockMap = new Dictionary<Animals, int> {
			{ Animals.Bg_Creature_5, 43},
			{ Animals.Bg_Creature_6, 53},
			{ Animals.Bg_Creature_7, 63},
			{ Animals.Bg_Creature_8, 73},
			{ Animals.Bg_Creature_1, 0 },
			{ Animals.Bg_Creature_2, 3 },
			{ Animals.Bg_Creature_3, FB_INVITE_LEVEL},
			{ Animals.Bg_Creature_4, 33},
		};
		
		
		//MAKE SURE this order is respected ... but add it starting from the back so that the new is shown on the top.
		newBalls = new List<NewBall>() {
			new NewBall(12, BubbleType.BLACK_STONE),
			new NewBall(14, BubbleType.THUNDERBALL),
			new NewBall(CrossPromoteLevelGame, BubbleType.STAR_BUBBLE),
			new NewBall(REWARDED_VIDEO_BUTTON_LEVEL, BubbleType.FROST_BUBBLE),
			new NewBall(44, BubbleType.STONE_BUBBLE),
			new NewBall(DIRECT_APP_STORE_LEVEL, BubbleType.SKELETON_BUBBLE),
			
			new NewBall(47, BubbleType.MUSHROOM),
			new NewBall(69, BubbleType.STAR_BUBBLE),
			new NewBall(75, BubbleType.MUSHROOM),
			new NewBall(90, BubbleType.SKELETON_BUBBLE),
			new NewBall(119, BubbleType.SMILEY_BUBBLE),
			new NewBall(125, BubbleType.SMILEY_BUBBLE),
		};
		
		//--------------------------//
		
		if (AppConfig.TEST)
		{
			// In test builds this map replaces the normal one, with small levels 1 to 5. Random is
			// dropped and MiniBoss is added. MiniBoss is absent from the normal map, so outside
			// test builds IsUnlocked(EnemyTheme.MiniBoss) is false.
			dragonThemeUnlockMap = new Dictionary<EnemyTheme, int> {
				{ EnemyTheme.Minion_First, 1 },
				{ EnemyTheme.Minion_Second, 2 },
				{ EnemyTheme.Minion_Third, 3 },
				{ EnemyTheme.MiniBoss, 4 },
				{ EnemyTheme.Boss, 5 },
			};
		}
		
		// Each reverse map keys an item by its unlock level. Items at level 0 are skipped, so they
		// are never announced as newly unlocked. Dictionary.Add throws ArgumentException when two
		// items share a positive level, so positive levels must be unique within each map.
		babyBirdThemeUnlockReverseMap = new Dictionary<int, RescueBirdTheme>();
		foreach (var kvp in babyBirdThemeUnlockMap)
		{
			ValidateEditor(kvp.Value);
			if( kvp.Value > 0 ) babyBirdThemeUnlockReverseMap.Add(kvp.Value, kvp.Key);
		}

		characterThemeUnlockReverseMap = new Dictionary<int, CharacterTheme>();
		foreach (var kvp in characterThemeUnlockMap)
		{
			ValidateEditor(kvp.Value);
			if( kvp.Value > 0 ) characterThemeUnlockReverseMap.Add(kvp.Value, kvp.Key);
		}
		
		dragonThemeUnlockReverseMap = new Dictionary<int, EnemyTheme>();
		foreach (var kvp in dragonThemeUnlockMap)
		{
			ValidateEditor(kvp.Value);
			if( kvp.Value > 0 ) dragonThemeUnlockReverseMap.Add(kvp.Value, kvp.Key);
		}
		
		animalUnlockReverseMap = new Dictionary<int, Animals>();
		foreach (var kvp in animalUnlockMap)
		{
			if (kvp.Key == Animals.Bg_Creature_7 || 
			    kvp.Key == Animals.Bg_Creature_6 ||
			    kvp.Key == Animals.Bg_Creature_5 || 
			    kvp.Key == Animals.Bg_Creature_8 )
				ValidateEditor(kvp.Value);
			
			if( kvp.Value > 0 ) animalUnlockReverseMap.Add(kvp.Value, kvp.Key);
		}

		boostUnlockReverseMap = new Dictionary<int, BoostType>();
		foreach (var kvp in boostUnlockMap)
		{
			ValidateEditor(kvp.Value);
			if( kvp.Value > 0 ) boostUnlockReverseMap.Add(kvp.Value, kvp.Key);
		}
	}

	private void ValidateEditor(int level)
	{
		
	}

	#region CHECKERs
	/// <summary>
	/// Returns true for every animal, whatever animalUnlockMap holds.
	/// </summary>
	public bool IsUnlocked(Animals anim)
	{
		return true;
	}
	/// <summary>
	/// False before Initialize (null map) or for a theme missing from the map; otherwise the theme
	/// is unlocked once MaxLevelUnlocked reaches its level.
	/// </summary>
	public bool IsUnlocked(RescueBirdTheme babyBirdTheme) {
		return babyBirdThemeUnlockMap != null && 
		       babyBirdThemeUnlockMap.ContainsKey(babyBirdTheme) && 
		       babyBirdThemeUnlockMap[babyBirdTheme] <= MaxLevelUnlocked;
	}

	public bool IsUnlocked(CharacterTheme characterTheme) {
		return characterThemeUnlockMap != null && 
		       characterThemeUnlockMap.ContainsKey(characterTheme) && 
		       characterThemeUnlockMap[characterTheme] <= MaxLevelUnlocked;
	}
	
	public bool IsUnlocked(EnemyTheme dragon) {
		return dragonThemeUnlockMap != null && 
		       dragonThemeUnlockMap.ContainsKey(dragon) && 
		       dragonThemeUnlockMap[dragon] <= MaxLevelUnlocked;
	}

	/// <summary>
	/// For example, Arrow at level 30 is unlocked when MaxLevelUnlocked is 30 or more.
	/// </summary>
	public bool IsUnlocked(BoostType boost) {
		return boostUnlockMap != null && 
		       boostUnlockMap.ContainsKey(boost) && 
		       boostUnlockMap[boost] <= MaxLevelUnlocked;
	}

	//important: Due to only needing one presentation per gift any animal after should not be unlocked
	public Animals ToUnlockAnimal(int level, bool unlockOneTimeOnly = false) {
		// Matches only the exact level. With unlockOneTimeOnly, the item is reported only when
		// that level is also the current max, so replaying an earlier level shows nothing.
		if (animalUnlockReverseMap.ContainsKey(level)) {
			return (!unlockOneTimeOnly || level == MaxLevelUnlocked) ?  animalUnlockReverseMap[level] : Animals.None;
		}
		return Animals.None;
	}
	
	//important: Due to only needing one presentation per gift any animal after should not be unlocked
	public RescueBirdTheme ToUnlockBabyBirdTheme(int level, bool unlockOneTimeOnly = false) {
		if (babyBirdThemeUnlockReverseMap.ContainsKey(level)) {
			return (!unlockOneTimeOnly || level == MaxLevelUnlocked) ?  babyBirdThemeUnlockReverseMap[level] : RescueBirdTheme.None;
		}
		return RescueBirdTheme.None;
	}
	
	//important: Due to only needing one presentation per gift any animal after should not be unlocked
	public CharacterTheme ToUnlockCharacterTheme(int level, bool unlockOneTimeOnly = false) {
		if (characterThemeUnlockReverseMap.ContainsKey(level)) {
			return (!unlockOneTimeOnly || level == MaxLevelUnlocked) ?  characterThemeUnlockReverseMap[level] : CharacterTheme.None;
		}
		return CharacterTheme.None;
	}
	
	//important: Due to only needing one presentation per gift any animal after should not be unlocked
	public EnemyTheme ToUnlockDragonTheme(int level, bool unlockOneTimeOnly = false) {
		if (dragonThemeUnlockReverseMap.ContainsKey(level)) {
			return (!unlockOneTimeOnly || level == MaxLevelUnlocked) ? dragonThemeUnlockReverseMap[level] : EnemyTheme.None;
		}
		return EnemyTheme.None;
	}

	//important: Due to only needing one presentation per gift any animal after should not be unlocked
	public BoostType ToUnlockBoost(int level, bool unlockOneTimeOnly = false) {
		// Example: Splash is mapped to 56. ToUnlockBoost(56, true) gives Splash when the max is
		// 56, and None when the max is already 80.
		if (boostUnlockReverseMap.ContainsKey(level)) {
			return (!unlockOneTimeOnly || level == MaxLevelUnlocked) ?  boostUnlockReverseMap[level] : BoostType.None;
		}
		return BoostType.None;
	}
	
	/// <summary>
	/// Out-of-range indexes log an error and report locked rather than throwing.
	/// </summary>
	public bool IsGateUnlocked(int myIndex)
	{
		if (myIndex < 0 || myIndex >= gateLevels.Count)
		{
			WelrinorLog.Error("Invalid gate index: " + myIndex);
			return false;
		}
		return gateLevels[myIndex] <= MaxLevelUnlocked;
	}

	public bool AmUnlocking(int myIndex)
	{
		if (myIndex < 0 || myIndex >= gateLevels.Count)
		{
			WelrinorLog.Error("Invalid gate index: " + myIndex);
			return false;
		}
		
		// True only for the gate whose level was just unlocked and is still the player's max. For
		// example, NewUnlockedLevel 41 with max 41 makes gate index 1 true.
		return gateLevels[myIndex] == LevelSelectController.NewUnlockedLevel && LevelSelectController.NewUnlockedLevel == MaxLevelUnlocked;
	}


	/// <summary>
	/// Scans every gate and returns true as soon as AmUnlocking holds for one of them.
	/// </summary>
	public bool IsAnyAchievementBoxToReward()
	{
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (AmUnlocking(i))
				return true;
		}

		return false;
	}
	
	public bool IsAnyGateToUnlock()
	{
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (AmUnlocking(i))
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Uses one-time mode, so this is true only when level is the current max unlocked level.
	/// </summary>
	public bool IsAnyAnimalUnlocking(int level)
	{
		return ToUnlockAnimal(level, true) != Animals.None;
	}
	
	public bool IsAnyBoostUnlocking(int level)
	{
		return ToUnlockBoost(level, true) != BoostType.None;
	}

	/// <summary>
	/// Reads the last gate, so gateLevels must already be filled; an empty list throws here. A
	/// level past the last gate triggers a rebuild of the list from MAXLEVEL.
	/// </summary>
	public int GetMyRegion(int level)
	{
		if (level > gateLevels[gateLevels.Count - 1])
		{
			gateLevels.Clear();
			
			int size = (BranchPairSetup.MAXLEVEL / WORLD_SIZE) + 1;
			for (int i = 1; i <= size; i++)
			{
				gateLevels.Add(WORLD_SIZE * i + 1);
			}
		}
		
		// Returns the index of the first gate strictly above level: level 20 gives 0, while 21 and
		// 40 both give 1.
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (level < gateLevels[i])
				return i;
		}


		// Reached only when level is at or past the last gate; it logs a warning and returns the
		// last region.
		Debug.LogWarning("GetMyRegion = " + level);
		return gateLevels.Count-1;
	}

	/// <summary>
	/// Returns -1 once every gate is at or below MaxLevelUnlocked.
	/// </summary>
	public int GetFirstLockedGateRegion()
	{
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (gateLevels[i] > MaxLevelUnlocked)
				return i;
		}

		return -1;
	}

	public int GetUnlockingGateRegion()
	{
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (AmUnlocking(i))
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Returns the level just before the first locked gate, capped at MAXLEVEL. For example, a max
	/// of 30 finds gate 41 and returns 40. When every gate is reached, it returns MAXLEVEL.
	/// </summary>
	public int GetCamLockLevel()
	{
		for(int i = 0; i < gateLevels.Count; i ++)
		{
			if (gateLevels[i] > MaxLevelUnlocked)
				return Mathf.Min(BranchPairSetup.MAXLEVEL, gateLevels[i] - 1);
		}

		return BranchPairSetup.MAXLEVEL;
	}
	#endregion

	/// <summary>
	/// PlrCharacter_1 is added unconditionally, so the pick never draws from an empty list.
	/// PlrCharacter_7 is never a candidate.
	/// </summary>
	public CharacterTheme GetRandomUnlockedCharacter()
	{
		List<CharacterTheme> list = new List<CharacterTheme>();
		
		list.Add(CharacterTheme.PlrCharacter_1);

		if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_5))
			list.Add(CharacterTheme.PlrCharacter_5);
		
		if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_3))
			list.Add(CharacterTheme.PlrCharacter_3);
		
		if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_4))
			list.Add(CharacterTheme.PlrCharacter_4);
		
		if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_2))
			list.Add(CharacterTheme.PlrCharacter_2);
		
		if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_6))
			list.Add(CharacterTheme.PlrCharacter_6);
		
		
		return WelrinorRandom.pickRandom(list);
	}

	/// <summary>
	/// Get_MainBossReward draws a random amount whose nonzero results are never 0, so eligibility
	/// does not vary. The drawn amount is discarded, and a later call draws again.
	/// </summary>
	public bool IsEligible_ForBossReward()
	{
		return Get_MainBossReward() != 0;
	}

	
	//Dynamic boss count : 	BossCount = MaxLevel / 100
	//1 BOSS EVERY : 	100 levels
	public int Get_MainBossReward()
	{
		// Pays only on a boss level played at the max unlocked level; replaying an earlier boss
		// gives 0.
		if (!GlobalData.IsDragonDoubleBossLevel()) return 0;
		if (GlobalData.GetCurrentLevel() != LevelPlayerPrefs.GetMaxUnlockedLevel()) return 0;
		int maxLevel = LevelPlayerPrefs.GetMaxUnlockedLevel(); //only for the max UNLOCKED level
		// Integer division: a max of 350 gives 3 bosses, and 199 gives 1.
		int bossCount = maxLevel/DRAGON_DOUBLE_BOSS_GAP;
		
		if (bossCount == 1) return 25; //ALWAYS GOOD FOR CHALLENGE
		// Random.Range with int bounds excludes the upper bound, so counts up to 6 pay 10 to 14.
		if (bossCount <= 6) return UnityEngine.Random.Range(10, 15); //EARLY GAME
		// Counts 7 to 12 pay 15 to 19.
		if (bossCount <= 12) return UnityEngine.Random.Range(15, 20); //MIDDLE GAME
		// From 13 bosses (max 1300 or more), the reward is 20 to 24.
		return UnityEngine.Random.Range(20, 25); //ALWAYS GOODNESS
	}
}
