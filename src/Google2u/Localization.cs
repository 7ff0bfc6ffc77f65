/*
 * Maps named text keys to rows of a localization table. The nested rowIds enumeration gives each
 * key an ordinal. Every lookup turns a key, given either as an enum value or as its name in a
 * string, into that ordinal and reads Rows at that position. The string lookups parse the name
 * first; when that fails they log an error to the Unity console and return null. The table is
 * reached through one lazily created instance, so all callers share a single Rows list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace Google2u
{
    public sealed partial class Localization : IGoogle2uDB
    {
        /// <summary>
        /// Declaration order is the contract: a member's ordinal is its index in Rows. HEADER_CODE
        /// is 0, ID_SHARE is 6, and ID_OFF, the last of 524 members, is 523. A number inside a name
        /// has no bearing on the index: ID_PLY_CHARACTER1 is 490, and ID_PLY_CHARACTER5, declared
        /// right after it, is 491. Inserting, removing or reordering a member shifts every later
        /// ordinal, so Rows must then follow the new order.
        /// </summary>
        public enum rowIds{
		HEADER_CODE,
		HEADER_VALUE,
		HEADER_UNITY_CODE,
		HEADER_VALUE_3,
		HEADER_VALUE_4,
		HEADER_VALUE_5,
		ID_SHARE,
		ID_PLAY,
		ID_SETTING,
		ID_RATE,
		ID_STORE,
		ID_SOUND,
		ID_RATE_US,
		ID_FULL,
		ID_BUY_FULL_LIFE_TEXT,
		ID_LEVEL,
		ID_READY,
		ID_GO,
		ID_PAUSE,
		ID_BOMB,
		ID_BOMB_DETAILS,
		ID_MAGIC,
		ID_MAGIC_DETAILS,
		ID_BUY,
		ID_COMPLETED,
		ID_SCORE,
		ID_BEST,
		ID_FAILED,
		ID_RESUME,
		ID_ENABLE_BILLING,
		ID_ENABLE_IAP,
		ID_EXIT_DIALOG,
		ID_ADDED_GOLD,
		ID_YES,
		ID_LOVE,
		ID_NO,
		ID_GET_GOLD,
		ID_GOLD,
		ID_NOTI_MSG_1,
		ID_NOTI_MSG_2,
		ID_NOTI_MSG_3,
		ID_LANGUAGE,
		ID_WELCOME_PACK,
		ID_PREMIUM_PACK,
		ID_WELCOME_PACK_DESC,
		ID_PREMIUM_PACK_DESC,
		ID_NEWAPP_1,
		ID_NEWAPP_2,
		ID_ARROW,
		ID_ARROW_DETAILS,
		ID_ARROW_INCREASED,
		ID_UNLOCKED,
		ID_LEVEL_UP_DESCRIPTION,
		ID_LEVEL_UP,
		ID_SALE_FOOTER,
		ID_BUY_BIG,
		ID_SALE_NOTIF_TITLE,
		ID_SALE_NOTIF_DESC,
		ID_ADDED_LIFE,
		ID_ADDED_ARROW,
		ID_PLAY_MORE,
		ID_SALE,
		ID_OK,
		ID_FREE_FULL_LIFE,
		ID_GOOD,
		ID_WONDERFUL,
		ID_AWESOME,
		ID_GREAT,
		ID_SUPERB,
		ID_EXCELLENT,
		ID_LOVABLE,
		ID_CUTE,
		ID_MUSIC,
		ID_CONTACT_US,
		ID_RESTORE_COMPLETED,
		ID_CHRISTMAS_PACK,
		ID_CHRISTMAS_PACK_DESC,
		ID_UPDATE_AVAILABLE_TITLE,
		ID_UPDATE_AVAILABLE_DESC,
		ID_FAKE_REVIEW_TEXT,
		ID_THANK_YOU,
		ID_FOR_SHARING,
		ID_SWEET,
		ID_SELECT,
		ID_SELECTED,
		ID_CHARACTER,
		ID_ALL_LEVELS_COMPLETED,
		ID_CONTINUE_TITLE,
		ID_CONTINUE_DESCRIPTION,
		ID_COMING_SOON,
		ID_GIFT,
		ID_NO_INTERNET,
		ID_HELLO,
		ID_ANDROID_PHOTO_PERMISSION,
		ID_AWARDED,
		ID_FEEDBACK,
		ID_RANDOM,
		ID_NOTI_MSG_4,
		ID_NOTI_MSG_5,
		ID_NOTI_MSG_6,
		ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO,
		ID_PERMISSION_REQUIRED,
		ID_ADDED_PACK,
		ID_HELP,
		ID_THUNDER_BALL,
		ID_BLACK_STONE,
		ID_FROST_BUBBLE,
		ID_STAR_BUBBLE,
		ID_SKELETON_BUBBLE,
		ID_STONE_BUBBLE,
		ID_MUSHROOM,
		ID_NEW_BALL,
		ID_FB_REQUEST_JUSTIFICATION,
		ID_FB_CANT_CONNECT,
		ID_CONNECT,
		ID_FB_REQUEST_JUSTI_3,
		ID_FB_REQUEST_JUSTI_4,
		ID_FB_REQUEST_JUSTI_5,
		ID_SOCIAL_REWARD_FB_INVITE,
		ID_SOCIAL_REWARD_FB_POST,
		ID_SOCIAL_REWARD_TWITTER_POST,
		ID_SOCIAL_REWARD_VIDEO,
		ID_REWARD,
		ID_FREE,
		ID_WHEEL_TAP_ANYWHERE,
		ID_WHEEL_TAP_LONGER,
		ID_WHEEL_FREE_SPIN,
		ID_MAGIC_WHEEL,
		ID_NOW,
		ID_PLAY_FRIENDS,
		ID_WIN,
		ID_LEVEL_COMPLETED,
		ID_REFILL_LIFE,
		ID_NEW_GAME,
		ID_PEEK,
		ID_THREE_BUBBLE,
		ID_PEEK_DESCRIPTION,
		ID_THREE_BUBBLE_DETAILS,
		ID_THREE_BUBBLE_AWARDED,
		ID_PEEK_AWARDED,
		ID_MINION3,
		ID_BOSS,
		ID_MEET_BOSS,
		ID_BOOST_MAGIC_WASTE,
		ID_BOOST_BOMB_WASTE,
		ID_BOOST_ARROW_WASTE,
		ID_BOOST_PEEK_WASTE,
		ID_BOOST_THREE_BALL_WASTE,
		ID_MEET_AT_LEVEL,
		ID_HOW_TO_PLAY,
		ID_HOW_TO_PLAY_HELP_1,
		ID_HOW_TO_PLAY_HELP_2,
		ID_NOTI_MSG_7,
		ID_NOTI_MSG_8,
		ID_ADDED_PEEK,
		ID_ADDED_THREE_BUBBLE,
		ID_ADDED_SPIN,
		ID_QUEST_POP_YELLOW_BUBBLE,
		ID_QUEST_POP_PINK_BUBBLE,
		ID_QUEST_POP_GREEN_BUBBLE,
		ID_USE,
		ID_BOOST,
		ID_KILL,
		ID_COLLECT,
		ID_STARS,
		ID_ENDING_IN,
		ID_NEXT_IN,
		ID_NO_CHARGE,
		ID_DOUBLE_SCORE,
		ID_BOOST_DOUBLE_SCORE_WASTE,
		ID_LIFE_FULL,
		ID_LIFE_FULL_NOTIFICATION,
		ID_NOTIFY,
		ID_MINI_BOSS,
		ID_DRAGON_BOSS,
		ID_DAYS,
		ID_HOURS,
		ID_INFINITE_LIFE,
		ID_INFINITE_LIFE_NOTIF_TITLE,
		ID_INFINITE_LIFE_NOTIF_DESC,
		ID_HOT,
		ID_TREASURE,
		ID_NEXT_GIFT_IN,
		ID_HOW_TO_PLAY_HELP_3,
		ID_HOW_TO_PLAY_HELP_4,
		ID_TRY_ME,
		ID_MOBBY,
		ID_BIRDY_BLUE,
		ID_BIRDY_BLUE_DRAWING,
		ID_BIRDY_RED,
		ID_BIRDY_YELLOW,
		ID_BIRDY_GREEN,
		ID_MINION2,
		ID_MINION1,
		ID_BIRDY_BLUE_ANI,
		ID_BIRDY_RED_ANI,
		ID_BIRDY_GREEN_ANI,
		ID_LEVEL_QUIT_DESC,
		ID_QUIT_GAME,
		ID_COLLECT_GIFT,
		ID_QUEST_HELP_DESC,
		ID_RESTART,
		ID_EXIT,
		ID_5_LIFES,
		ID_SPIN_NOW,
		ID_OUT_OF_LIVES,
		ID_JACKPOT,
		ID_HIGH_SCORE,
		ID_TIME_TO_FULL,
		ID_SWAP_HEADER,
		ID_GOAL,
		ID_WELCOME_PACK_BOOSTERS,
		ID_WELCOME_PACK_INFINITE_DESC,
		ID_RATE_US_TITLE,
		ID_CHOOSE_BOOSTER,
		ID_UNLOCK_TEXT,
		ID_REMOVE_ADS_STORE,
		ID_REMOVE_ADS,
		ID_WELCOME_PACK_INFINITE_DESC_1,
		ID_SPECIAL_DEAL,
		ID_REWARD_VIDEO,
		ID_REWARD_VIDEO_DESCRIPTION_NEW,
		ID_FREE_GIFT,
		ID_SALE_NOTIF_DESC_1,
		ID_SALE_NOTIF_DESC_2,
		ID_BONUS,
		ID_FREE_GIFT_TITLE,
		ID_PLUS_BALLS,
		ID_FIREBALL,
		ID_FIREBALL_WASTE,
		ID_PLUS_BALLS_AWARDED,
		ID_ADDED_FIREBALL,
		ID_COLLECT_SPINWHEEL,
		ID_FBCONNECT_COIN,
		ID_FBCONNECT_LIFE,
		ID_FBCONNECT_BACKUP,
		ID_FBCONNECT_FRIENDS,
		ID_FBCONNECT_POST,
		ID_SPIN_WHEEL_READY,
		ID_SPIN_WHEEL_NOTIFICATION,
		ID_SHARE_TEXT_2,
		ID_SHARE_TEXT_3,
		ID_SHARE_TEXT_4,
		ID_SHARE_TEXT_5,
		ID_SHARE_TEXT_6,
		ID_RATE_TEXT_1,
		ID_RATE_TEXT_2,
		ID_RATE_TEXT_3,
		ID_INVITE_FRIENDS_TEXT_4,
		ID_SHARE_WITHOUT_PHOTO_ALWAYS,
		ID_BACK,
		ID_POWERUPS,
		ID_FREE_GAME,
		ID_TUTORIAL_REBOUND_DESCRIPTION,
		ID_THUNDER_BUBBLE_NAME,
		ID_BLACK_STONE_NAME,
		ID_FROST_BUBBLE_NAME,
		ID_STAR_BUBBLE_NAME,
		ID_SKELETON_BUBBLE_NAME,
		ID_STONE_BUBBLE_NAME,
		ID_MUSHROOM_NAME,
		ID_SMILEY_BUBBLE_NAME,
		ID_FACEBOOK_CONNECT,
		ID_SPLASH,
		ID_SPLASH_DETAILS,
		ID_LOADING,
		ID_RANKS,
		ID_ACHIEVE,
		ID_NOTIFICATIONS,
		ID_ANIMALS,
		ID_BIRDS,
		ID_SHOW_AD,
		ID_FULL_LIFE,
		ID_EARNED_STARS,
		ID_EARNED_STARS_TEXT,
		ID_EARNED_STARS_TEXT_NEW,
		ID_BUBBLES,
		ID_FB_TEXT,
		ID_BALLS,
		ID_EXTRA_MOVES,
		ID_RESTORE,
		ID_WIN_TEXT,
		ID_FAIL_TEXT,
		ID_SHARE_TEXT,
		ID_RATE_TEXT,
		ID_FB_INVITE_TEXT,
		ID_REMOVE_ADS_FOREVER,
		ID_ADDED_BALLS,
		ID_NO_ADS,
		ID_LATER,
		ID_ADDED_BOMB,
		ID_ADDED_MAGIC,
		ID_SHOW,
		ID_RECORD,
		ID_START,
		ID_STOP,
		ID_RECORDING_ON,
		ID_RECORDING_OFF,
		ID_FOR_REVIEW,
		ID_SHARE_VIDEO,
		ID_THEME,
		ID_SMILING,
		ID_SLEEPY,
		ID_YOUNG,
		ID_PINK,
		ID_MONKEY,
		ID_PRINCESS,
		ID_ROCKSTAR,
		ID_TRAVELLER,
		ID_KING,
		ID_LOCKED,
		ID_KITTY,
		ID_BUBBLE_BIRD,
		ID_REDEEM,
		ID_BABY_BUNNY,
		ID_BABY_SQUIRREL,
		ID_BUNNY,
		ID_BOO_TEXT,
		ID_BOO_LEVEL_TEXT,
		ID_CHASING_TEXT,
		ID_CHASING_LEVEL_TEXT,
		ID_FB_INVITE_DIALOG,
		ID_FB_INVITE_DIALOG_DESC,
		ID_LEADER,
		ID_LIFE,
		ID_PIRATE,
		ID_NINJA,
		ID_ZOMBIE,
		ID_SEDUCTIVE,
		ID_CUPID,
		ID_BEE,
		ID_ELEPHANT,
		ID_PIGGY,
		ID_PANDA,
		ID_SHEEP,
		ID_TOUCAN,
		ID_CROW,
		ID_GUEST,
		ID_WINNER,
		ID_FB_REQUEST_JUSTI_1,
		ID_FB_REQUEST_JUSTI_2,
		ID_SOCIAL_REWARD_FB_INVITE_ERROR,
		ID_SOCIAL_REWARD_FB_POST_ERROR,
		ID_EARN_REWARDS,
		ID_INDEPENDENCE_PACK,
		ID_INDEPENDENCE_PACK_DESC,
		ID_LUCKY_WHEEL,
		ID_MOST_POPULAR,
		ID_BEST_VALUE,
		ID_MESSAGES,
		ID_SENT_LIFE,
		ID_SENT_GEMS,
		ID_NEED_LIFE,
		ID_NEED_GEMS,
		ID_FB_SEND_LIFE_TITLE,
		ID_FB_SEND_LIFE_DESC,
		ID_FB_SEND_GEMS_TITLE,
		ID_FB_SEND_GEMS_DESC,
		ID_FB_ASK_LIFE_TITLE,
		ID_FB_ASK_LIFE_DESC,
		ID_FB_ASK_GEMS_TITLE,
		ID_FB_ASK_GEMS_DESC,
		ID_ASK_FRIEND,
		ID_ACCEPT_ALL,
		ID_SEND_ALL,
		ID_NO_GIFT_MESSAGE,
		ID_VICTORY,
		ID_FANTASTIC,
		ID_NEXT,
		ID_YOU_LOSE,
		ID_BOOSTER_SHOP,
		ID_MOVES,
		ID_SWIPE_ON_VEGGIES,
		ID_DISCONNECT,
		ID_LOGOUT,
		ID_FB_LOGOUT_WARNING,
		ID_PARROT,
		ID_BOOST_NOT_APPLICABLE,
		ID_STARFALL,
		ID_STARFALL_DESCRIPTION,
		ID_DRAGON_PUMPKIN_BIRD,
		ID_WITCH,
		ID_GHOST,
		ID_DRAGON_BIRD,
		ID_DRAGON,
		ID_DRAGON_LEVEL_HELP,
		ID_NEW_DRAGON,
		ID_SMILEY_BUBBLE,
		ID_QUEST,
		ID_RESCUE,
		ID_PURCHASE_FAILED,
		ID_RESCUE_BIRDS,
		ID_ANDROID_EXT_STORAGE_JUSTI_CACHE,
		ID_ANDROID_EXT_STORAGE_JUSTI_INTERNET,
		ID_DOUBLE_SCORE_DETAILS,
		ID_NO_BACKUP_FB_CONNECT,
		ID_BACKUP_PROGRESS,
		ID_ADD,
		ID_BUBBLIFIC,
		ID_GENIUS,
		ID_SUPERHERO,
		ID_SHARE_FOOTER_1,
		ID_SHARE_FOOTER_2,
		ID_TAP_TO_SWAP,
		ID_GENIE,
		ID_PANTHER,
		ID_BIRDY_BLUE_DRAWING_ANI,
		ID_BIRDY_YELLOW_ANI,
		ID_NEWAPP_3,
		ID_HOW_TO_PLAY_BABY_BIRDS_FLY_1,
		ID_HOW_TO_PLAY_BABY_BIRDS_FLY_2,
		ID_HOW_TO_PLAY_ANIMAL_1,
		ID_HOW_TO_PLAY_ANIMAL_2,
		ID_HOW_TO_PLAY_ANIMAL_BIRD_1,
		ID_HOW_TO_PLAY_ANIMAL_BIRD_2,
		ID_HOW_TO_PLAY_DRAGON_1,
		ID_HOW_TO_PLAY_DRAGON_2,
		ID_CONTINUE,
		ID_SPY,
		ID_ENABLE_ADS_TITLE,
		ID_ENABLE_ADS_DESCRIPTION,
		ID_FULL_LIFE_SET,
		ID_LIVES,
		ID_WELCOME_PACK_LIVES,
		ID_GET,
		ID_BOOSTER_TITLE,
		ID_QUEST_WIN,
		ID_REMOVE_ADS_PACK,
		ID_RESCUE_PINK,
		ID_RESCUE_GREEN,
		ID_RESCUE_PURPLE,
		ID_RESCUE_BLUE,
		ID_RESCUE_RED,
		ID_RESCUE_YELLOW,
		ID_RESCUE_ATTACK_ONE,
		ID_RESCUE_ATTACK_TWO,
		ID_REWARD_VIDEO_DESCRIPTION,
		ID_REWARD_VIDEO_NOTIFICATION,
		ID_PLUS_BALLS_DETAILS,
		ID_PLUS_BALLS_WASTE,
		ID_FIREBALL_DETAILS,
		ID_SNAKE,
		ID_SNAKE_DETAILS,
		ID_SNAKE_WASTE,
		ID_ADDED_SNAKE,
		ID_ADDED_PLUS_BALLS,
		ID_GRANT,
		ID_SHARE_TEXT_ONLY,
		ID_DENY,
		ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO_DETAILED,
		ID_GRANT_PHOTO_ACCESS,
		ID_SHARE_WITHOUT_PHOTO,
		ID_IMPROVE_GAME_PERFORMANCE,
		ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO_DETAILED_DECLINED_FOREVER,
		ID_OPEN_APP_SETTING,
		ID_SHARE_TEXT_1,
		ID_SHARE_TEXT_7,
		ID_SHARE_TEXT_8,
		ID_SHARE_TEXT_9,
		ID_SHARE_TEXT_10,
		ID_SHARE_TEXT_11,
		ID_SHARE_TEXT_12,
		ID_SHARE_TEXT_13,
		ID_SHARE_TEXT_14,
		ID_SHARE_TEXT_15,
		ID_RATE_TEXT_4,
		ID_RATE_TEXT_5,
		ID_RATE_TEXT_6,
		ID_RATE_TEXT_7,
		ID_INVITE_FRIENDS_TEXT_1,
		ID_INVITE_FRIENDS_TEXT_2,
		ID_INVITE_FRIENDS_TEXT_3,
		ID_INVITE_FRIENDS_TEXT_5,
		ID_INVITE_FRIENDS_TEXT_6,
		ID_INVITE_FRIENDS_TEXT_7,
		ID_NOTI_MSG_9,
		ID_NOTI_MSG_10,
		ID_WORLD_UNLOCK,
		ID_SWAP_TITLE,
		ID_NEXT_LIFE,
		ID_YOU_WIN,
		ID_LOSE,
		ID_WATCH_INTRO,
		ID_SPLASH_WASTE,
		ID_SPLASH_AWARDED,
		ID_SPLASH_ADDED,
		ID_SPLASH_HELP1,
		ID_SPLASH_HELP2,
		ID_TUTORIAL_REBOUND_TITLE,
		ID_LEVEL_QUIT_TITLE,
		ID_PLY_CHARACTER1,
		ID_PLY_CHARACTER5,
		ID_PLY_CHARACTER3,
		ID_PLY_CHARACTER4,
		ID_PLY_CHARACTER2,
		ID_PLY_CHARACTER6,
		ID_PLY_CHARACTER7,
		ID_SPIN_TEXT,
		ID_TUTORIAL_LEVEL1_1,
		ID_TUTORIAL_LEVEL1_2,
		ID_TUTORIAL_LEVEL1_3,
		ID_TUTORIAL_LEVEL1_4,
		ID_TUTORIAL_LEVEL1_5,
		ID_TUTORIAL_LEVEL2_1,
		ID_TUTORIAL_LEVEL2_2,
		ID_TUTORIAL_LEVEL2_3,
		ID_TUTORIAL_LEVEL4_1,
		ID_TUTORIAL_LEVEL4_2,
		ID_TUTORIAL_LEVEL4_3,
		ID_TUTORIAL_LEVEL5_1,
		ID_TUTORIAL_LEVEL5_2,
		ID_TUTORIAL_LEVEL5_3,
		ID_TUTORIAL_MINION_LEVEL_1,
		ID_TUTORIAL_MINION_LEVEL_2,
		ID_TUTORIAL_MINION_LEVEL_3,
		ID_TUTORIAL_MINION_LEVEL_4,
		ID_TUTORIAL_MINION_LEVEL_5,
		ID_TUTORIAL_BOSS_LEVEL_1,
		ID_TUTORIAL_BOSS_LEVEL_2,
		ID_TUTORIAL_BOSS_LEVEL_3,
		ID_TUTORIAL_BOSS_LEVEL_4,
		ID_ON,
		ID_TAP,
		ID_OFF,
	}
        /// <summary>
        /// Public and mutable. Every lookup assumes element i is the row for the rowIds value with
        /// ordinal i, so adding, removing or sorting entries misaligns every key after the point of
        /// change. Covering all keys takes at least 524 entries.
        /// </summary>
        public List<LocalizationRow> Rows;

        /// <summary>
        /// Reads the nested holder's static field, which is what delays creating the instance until
        /// this getter first runs.
        /// </summary>
        public static Localization Instance
        {
            get
            {
                return NestedLocalization.instance;
            }
        }

        /// <summary>
        /// Returns the row through the generic row interface, for callers that only have the key as
        /// text. Enum.Parse here is case-sensitive, so "ID_SHARE" yields ordinal 6 while "id_share"
        /// fails. A numeric string such as "6" is also accepted and used directly as the index.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            // Starts as null so a failed lookup hands null back to the caller instead of throwing.
            IGoogle2uRow row=null;
            try
            {
                // The catch below covers two failures of this line. Enum.Parse throws
                // ArgumentException for an unknown name. The List indexer throws
                // ArgumentOutOfRangeException, a subclass of ArgumentException, when the parsed
                // ordinal is past the end of Rows. So both "ID_BOGUS" and a parsed "9999" return
                // null and log the same message.
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch(System.ArgumentException)
            {
                // Logs and continues rather than rethrowing, so callers of this overload must
                // check for a null result.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }

        /// <summary>
        /// Enum overload, with no parsing: the value's ordinal is the list index, so rowIds.ID_PLAY
        /// reads Rows[7] and rowIds.HEADER_CODE reads Rows[0].
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow row=null;
            try
			{
                // The cast accepts any value stored in a rowIds variable, including one cast from
                // an undefined integer, so the index is only as valid as the value passed in.
                row = Rows[(int)in_RowID];
			}
			catch(System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID+" not found: "+e.Message);
			}
            return row;
        }

        /// <summary>
        /// Same lookup as the enum GetGenRow, but typed as LocalizationRow so callers get the
        /// concrete row without casting.
        /// </summary>
        public LocalizationRow GetRow(rowIds in_RowID)
        {
            LocalizationRow row=null;
            try
            {
                // Index is the enum ordinal, e.g. rowIds.ID_SETTING reads Rows[8].
                row = Rows[(int)in_RowID];
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }
            return row;
        }

        /// <summary>
        /// String counterpart of GetRow, following the same parsing rules as the string GetGenRow.
        /// It takes an exact-case name or a numeric string, and returns null with a console error
        /// when the name is unknown or its ordinal lies beyond Rows.
        /// </summary>
        public LocalizationRow GetRow(string in_RowString)
        {
            LocalizationRow row=null;
            try
            {
                // Enum.Parse returns a boxed rowIds that is unboxed to int. That int is the same
                // ordinal the enum overload would use, so both overloads return the same row for
                // the same key.
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (System.ArgumentException)
            {
                // The string is echoed as given, so a case mismatch shows up in the log exactly as
                // the caller spelled it.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }

        /// <summary>
        /// Holder for the single instance. Its static field is initialized only when the type is
        /// first used, which happens inside Instance, so the Localization constructor runs once, on
        /// the first read of Instance. The runtime's type initialization guarantees that step
        /// happens once even when several threads read Instance together.
        /// </summary>
        class NestedLocalization
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
			static NestedLocalization ()
			{
			}

			/// <summary>
			/// Readonly, so the shared instance can never be replaced, though the contents of its
			/// Rows list can still change.
			/// </summary>
			internal static readonly Localization instance = new Localization();
		}
    }
}
