/*
 * Holds the game's tuning values and the rules that scale them. Fixed limits, costs and reward
 * tables are constants and static arrays. Methods turn a level number into arrow lengths or bird
 * speed, and turn the player's highest unlocked level into a time multiplier for bonus levels and
 * local gifts. ConfigAdjustFactor multiplies a downloaded setting, the gem balance and the
 * purchase total into one factor, and GetOrigRewardNumber maps store product ids to what each
 * grants.
 */
using UnityEngine;
using Welrinor;
using Google2u;

public class AppConfig 
{
    public const int INITIAL_LIFE_CAP = 4;
    public const float LIFE_TIMER_SEC = 16 * 60; // 16 min

    //Gameplay
    public const int TENSION_BALLS = 6;
    public const int CONTINUE_BALLS = 9;
    public const int CONTINUE_REWARDED_VIDEO_BALLS = 2;    
    public const int PLUS_BALLS_BOOST_BALLS = 5;
    public const int BOUNS_TIME_ADD_SECONDS = 2;
    public const int BONUS_LEVEL_PLAY_TIME = 60;  // in second 
    public const int TENSION_TIME = 11;
    const int BONUS_LEVEL_PLAY_GAP_SECONDS = 3600;

    public const int FB_GIFT_GEM_GIFT_VALUE = 5;
    public const int FB_GIFT_LIFE_GIFT_VALUE = 1;
    /// <summary>
    /// The Facebook objects a gift request carries: gems or a life.
    /// </summary>
    public const string FB_GIFT_GEM_ID = "1070250803121392";
    public const string FB_GIFT_LIFE_ID = "1391597457540021";

    public const int BASE_GOLD_VALUE = 50;

    //Purchase
    public const int FULL_LIFE_COST = 40;
    public const int BONUS_LEVEL_COST = 40;
    
    public const int DRAGON_POWER_UNLOCK_LEVEL = 40;

    //Level 
    public const float MIN_BOARD_BUBBLE_PERCENTAGE = 0.33f;
    public const float  MIN_SHOOT_BUBBLE_PERCENTAGE = 0.3f;

    //Color bomb
    public const  int TRIGGER_BUBBLE_MIN = 4;
    public const  int TRIGGER_BUBBLE_MAX = 7;

    /// <summary>
    /// The static fields from here on are not constants, so they can be changed while the game
    /// runs.
    /// </summary>
    public static bool TEST = false;
    public static bool TEST_RESOURCES = false;
    public static bool TEST_LEVELUP = false;

    public static int[] LocalGiftTime = new int[]{ 450, 600, 750, 900, 1100 }; // seconds
    public static int[] GoldGiftRate = new int[]{ 20, 25, 25, 40};//start from 0
    public static int[] GoldGiftLocal = new int[]{ 5, 5, 6, 7, 8};
    public class FirstGoldGift
    {
        public static int[] GoldGiftLocal = new int[]{ 20, 25, 26, 27, 30};
        public static int[] GoldGiftSpinWheel = new int[]{ 20, 30, 40, 50};
        public static int[] GoldGiftQuest = new int[]{ 50, 60, 80};
    }
    
    public static int[] GoldGiftSpinWheel = new int[]{ 8, 10, 12, 13};
    public static int[] GoldGiftQuest = new int[]{ 15, 20, 20, 30};
    public static int[] GoldGiftFbLogin = new int[]{ 10, 20, 20, 25};
    public static int[] GoldGiftFbInvite  = new int[]{ 10, 10, 15};
    public static int[] GoldGiftFbTwitterPost  = new int[]{ 10, 10, 15};
    public static int[] GoldGiftRewardedVideo = new int[]{ 5, 5, 7};
    public static int[] SPIN_WHEEL_COST = new int[]{20, 30, 40, 50, 60, 70, 80};
    

    public static int[] ContinueCost = new int[]{ 50, 60, 70, 80, 90, 100,  110, 125 };
    public static int MAX_CONTINUE_COST = 350;

    public static int BIRD_KILL_GOLD_FIRST_TIME = 5; 
    public static int BIRD_KILL_GOLD_MIN = 2; 
    public static int BIRD_KILL_GOLD_MAX = 4;

    public static float BIRD_SHOW_PERCENTAGE = 25;

    public static float currentBubbleCount = 30;
    public static int minBubble = 1;
    public static int maxBubble = 1;
    public static int bubbleId = 3;
    public static int burstCount = 10;

    /// <summary>
    /// A bonus level always gets 24; otherwise the length falls as the level rises, e.g. level 350
    /// gets 20 and level 1500 or more gets 16.
    /// </summary>
    public static int GetArrowLength( int level )
    {
        if( GlobalData.IsBonusLevel() ) return 24;

        if( level < 200 ) return 24;
        if( level < 500 ) return 20;
        if( level < 1000 ) return 18;
        if( level < 1500 ) return 17;
        return 16;
    }

    /// <summary>
    /// Level 5 and bonus levels get 14; level 300 falls in the under-400 band and gets 5.
    /// </summary>
    public static int GetArrowExtenderLength( int level )
    {
        if( GlobalData.IsBonusLevel() ) return 14;
        if( level == 5 ) return 14;

        if( level < 100 ) return 7;
        if( level < 250 ) return 6;
        if( level < 400 ) return 5;
        if( level < 700 ) return 4;
        if( level < 1000) return 3;
        return 2;
    }

    /// <summary>
    /// Scales the base gap of 3600 seconds by the level multiplier, e.g. a highest level of 300
    /// gives 1.2 × 3600 = 4320 seconds.
    /// </summary>
    public static float GetBonusLevelTime()
    {        
        return GetLevelMulti() * BONUS_LEVEL_PLAY_GAP_SECONDS;
    }

    /// <summary>
    /// The gift number is clamped into the table before the level multiplier applies, so 7 reads
    /// 1100 and a negative number reads 450.
    /// </summary>
    public static float GetLocalGiftTime( int sessionGiftNum )
    {
        return GetLevelMulti() * LocalGiftTime[ Mathf.Clamp( sessionGiftNum, 0, LocalGiftTime.Length -1) ];
    }

    /// <summary>
    /// The bands use the highest unlocked level, not the level being played, and include their
    /// upper bound: 250 still gives 1.0, while 251 gives 1.2.
    /// </summary>
    private static float GetLevelMulti()
    {
        int level = WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked;

        if( level <= 50 ) 
            return 0.6f;
        else if( level <= 250 ) 
            return 1.0f;
        else if( level <= 500 ) 
            return 1.2f;
        else if( level <= 750 ) 
            return 1.4f;
        else if( level <= 1000 ) 
            return 1.6f;
        else 
            return 1.8f;
    }

    /// <summary>
    /// For example, a web setting of 1, 450 gems (1.6) and a purchase total of 120 (2.2) give 1 ×
    /// 1.6 × 2.2 = 3.52.
    /// </summary>
    public static float ConfigAdjustFactor
    {
        get
        {
            return GetWebMultiplier() * GetCurrentGemsMultiplier() * GetRichMultiplier();
        }
    }

    static float GetWebMultiplier()
    {
        // Each link is checked in turn, so a missing downloader, config or setting yields a
        // neutral 1 instead of a null access.
        if( WelrinorSingleton<ConfigDownloader>.HasInstance 
           && WelrinorSingleton<ConfigDownloader>.Instance.config != null 
           && WelrinorSingleton<ConfigDownloader>.Instance.config.setting != null )
        {
            // The clamp makes a downloaded value of 5 count as 2 and a value of 0.1 count as 0.5.
            return Mathf.Clamp( WelrinorSingleton<ConfigDownloader>.Instance.config.setting.Adjust, 0.5f, 2f );
        }
        else
        {
            return 1f;
        }
    }
     
    static float GetCurrentGemsMultiplier()
    {
        // The gem balance is read on every call, so the factor changes as gems are spent or
        // earned; 139 gems or fewer leave it at 1.
        int gems = ItemManager.Gems;
        if( gems >= 2000 )
            return 4;
        else if( gems >= 1400 )
            return 3;
        else if( gems >= 1000 )
            return 2.5f;
        else if( gems >= 600 )
            return 2;
        else if( gems >= 400 )
            return 1.6f;
        else if( gems >= 250 )
            return 1.3f;
        else if( gems >= 140 )
            return 1.1f;
        else
            return 1;
    }

    static float GetRichMultiplier()
    {
        // Without an analytics instance, or with a total under 20, the multiplier stays 1.
        if( WelrinorSingleton<LocalAnalytics>.HasInstance ) 
        {
            long volume = WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase();
            if( volume >= 500 )
            {
                return 6;
            }
            else if( volume >= 400 )
            {
                return 5;
            }
            else if( volume >= 300 )
            {
                return 4;
            }
            else if( volume >= 200 )
            {
                return 3;
            }
            else if( volume >= 100 )
            {
                return 2.2f;
            }
            else if( volume >= 80 )
            {
                return 2;
            }
            else if( volume >= 60 )
            {
                return 1.6f;
            }
            else if( volume >= 40 )
            {
                return 1.4f;
            }
            else if( volume >= 20 )
            {
                return 1.2f;
            }
        }
        return 1;
    }

   
    /// <summary>
    /// Each known product id maps to a fixed currency amount. The LevelUp products grant nothing
    /// here, and an unknown id logs an error and also returns an empty currency.
    /// </summary>
    public static BillingManager.Currency GetOrigRewardNumber( string productId )
    {
        switch( productId )
        {
        case "GemSmall": 
            // The smallest pack is tied to BASE_GOLD_VALUE, so changing that constant changes this
            // pack too.
            return BillingManager.Currency.FromGold( BASE_GOLD_VALUE );
        case "GemMedium":
            return BillingManager.Currency.FromGold( 250 );
        case "GemLarge":
            return BillingManager.Currency.FromGold( 520 );
        case "GemExtraLarge":
            return BillingManager.Currency.FromGold( 1060 );
        case "GemExtraExtraLarge":
            return BillingManager.Currency.FromGold( 2800 );
        case "WelcomePack":
            return BillingManager.Currency.FromBoost( 2, 5, 5, 5 );
        case "PremiumPack":
            return BillingManager.Currency.FromBoost( 5, 25, 25, 25 );
        case "IndependencePack":
            return BillingManager.Currency.FromBoost( 3, 11, 11, 25 );
        case "ChristmasPack":
            return BillingManager.Currency.FromBoost( 3, 10, 10, 25 );
        case "LevelUp1":
        case "LevelUp2":
        case "LevelUp5":
            return BillingManager.Currency.Empty();
        default:
            WelrinorLog.Error("Unknown product id: " + productId);
            return BillingManager.Currency.Empty();
        }
    }    

    public static class BoostCost
    {
        public const int ARROW = 35;
        public const int THREE_BUBBLE = 35;
        public const int DOUBLE_SCORE = 35;
        public const int PLUS_BALLS = 35;
        public const int SPLASH = 35;
        public const int BOMB = 35;
        public const int MAGIC = 35;
        public const int PEEK = 25;
        public const int FIREBALL = 40;
        public const int SNAKE = 40;
        public const int THREE_BOMBER = 40;
        
    }

    /// <summary>
    /// The thresholds are exclusive: level 49 gets 1, level 50 gets 2, and level 450 or more gets
    /// 4.
    /// </summary>
    public static int GetBirdSpeed( int level )
    {
        if( level < 50 ) 
            return 1;
        else if( level < 200 ) 
            return 2;
        else if ( level < 450 ) 
            return 3;
        else 
            return 4;
    }
}
