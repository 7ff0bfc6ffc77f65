/*
 * Holds the game's fixed settings (store package names, an app list, ad unit ids, aspect-ratio
 * limits and notification icon names) and builds randomly chosen player-facing texts for
 * notifications, sharing, rating, invites and score taunts. The localized text lists are built
 * lazily from TextStrings on first request and kept in static fields. Every lazy getter first
 * calls CheckLanguage, which drops all four caches when the current language code differs from the
 * one seen last, so the next call rebuilds them in the new language. Taunt and chase messages skip
 * the cache: non-English players get one localized row, and English players get a random
 * hard-coded line ending in the game link.
 */
using UnityEngine;
using Welrinor;

public class Communicator
{

	public static bool HAS_TWO_AMAZON_APPS = false;

	public const string DEFAULT_CHINESE_CODE = "ZH-CN";

	public const string IOS_APP_ID = "YOUR_IOS_APP_ID";
	public const string DALMELIX_IDENTITY = "YOUR_COGNITO_IDENTITY_POOL_ID";
	//communicator setting;
	public const string GAME_NAME = "Witch Pop";
	public const string WEBSITE_LINK = "game-site.example";
	public const string WEBSITE_URI = "http://game-site.example";
	public const string PACKAGE_NAME = "com.calvolin.WitchPop";
	public const string PACKAGE_NAME_AMAZON = "com.calvolin.WitchPop";
	public const string PACKAGE_NAME_UNDERGROUND = "com.calvolin.WitchPop.underground";
	public const string BUNDLE_ID = "com.calvolin.WitchPop";
	public const string IOS_URL_SCHEME = "witchpop";
	public const string LEVEL_CONFIG_FOLDER_PATH = "https://s3.amazonaws.com/game-site.example/ref/";

	public const string MY_GOOGLE_DEV_URL = "market://search?q=pub:CalvoLin";

	/// <summary>
	/// The underground check runs first, so a build that reports both underground and Amazon gets
	/// PACKAGE_NAME_UNDERGROUND; every other case returns PACKAGE_NAME.
	/// </summary>
	public static string PACKAGE
	{
		get
		{
			//PACKAGE UNDERGROUND]
			if(WelrinorLibSetting.IsAmazonUnderground())
			{
				return PACKAGE_NAME_UNDERGROUND;
			}
			else if(WelrinorLibSetting.IsAmazon())
			{
				return PACKAGE_NAME;
			}
			else
				return Communicator.PACKAGE_NAME;//default
		}
	}

	public static string[] MY_IOS_APPS = new string[]
	{
		"babywitch",
		"babychocolateland",
		"babypetrescue",
		"veggieparty",
		"bubbleblossom",
		"bubbleshooterwitch",
		"bubblebirdspop",
		"gummypop",
		"bubblefarmer",
		"frozenpop",
		"spacecatspop",
		"beachpop",
		"dreampop",
		"witchpop",
		"bubblebabies",
		"pandabubblepop",
		"cookiecheescake"
	};

	/// <summary>
	/// Maps a Facebook game id to its Dalmelix game name; an unknown id gives an empty string.
	/// </summary>
	public static string GetDalmelixGameIdFromFbGameId( string fbGameId )
	{
		// Each case label is a Social constant, so two ids sharing a value would not compile; a
		// null or unmatched id falls through to default.
		switch (fbGameId) 
		{
		case Social.FB_GAME_ID_PET_RESCUE:		return "BabyPetRescue";
		case Social.FB_GAME_ID_BABY_WITCH:		return "BabyWitch";
		case Social.FB_GAME_ID_VEGGIE_PARRTY:	return "VeggieParty";
		case Social.FB_GAME_ID_BUBBLE_BLOSSOM:	return "BubbleBlossom";
		case Social.FB_GAME_ID_BIRD_BUBBLE_POP:	return "BabyBubbleBird";
		case Social.FB_GAME_ID_SHOOTER_WITCH:	return "BubbleShooterWitch";
		case Social.FB_GAME_ID_BUBBLE_BIRDS:	return "BubbleBirdsPop";
		case Social.FB_GAME_ID_GUMMY_POP:	return "GummyPop";
		case Social.FB_GAME_ID_BUBBLE_FARMER:	return "BubbleFarmer";
		case Social.FB_GAME_ID_BUBBLE_FROZEN:	return ("BubbleFrozenMania");
		case Social.FB_GAME_ID_SPACE_CATS:	return ("SpaceCatsPop");
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The bare site link without a scheme, appended to share and taunt texts; WEBSITE_URI holds
	/// the form with a scheme.
	/// </summary>
	private static string GAME_LINK
	{
		get
		{
			return WEBSITE_LINK;
		}
	}

	/// <summary>
	/// Four promo image paths under the remote config folder; the concatenation runs once, when the
	/// static fields of the class are initialized.
	/// </summary>
	private static string[] myPromoPics = new string[]{
		LEVEL_CONFIG_FOLDER_PATH + "interstitials/1.png",
		LEVEL_CONFIG_FOLDER_PATH + "interstitials/2.png",
		LEVEL_CONFIG_FOLDER_PATH + "interstitials/3.png",
		LEVEL_CONFIG_FOLDER_PATH + "interstitials/4.png",
	};
	/// <summary>
	/// Returns one of the four promo paths through the pickRandom extension, so consecutive calls
	/// may return different pictures.
	/// </summary>
	public static string GetMyPromoPicPath()
	{
		return myPromoPics.pickRandom ();
	}
	public class GameIcons
	{
		public const string Android = "Assets/GameIcons/gameicon-android.png";
		public const string Underground = "Assets/GameIcons/gameicon-underground.png";
	}
	#region Admob Units

	public class AdmobUnits
	{
		public class Ios
		{
			public const string Interstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
			public const string RewardedVideo = "YOUR_ADMOB_IOS_REWARDED_VIDEO_UNIT_ID";
			//sponsor
			public const string InterstitialChartboost = "YOUR_ADMOB_IOS_INTERSTITIAL_CHARTBOOST_UNIT_ID";
		}

		public class Android
		{
			public const string Interstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
			public const string RewardedVideo = "YOUR_ADMOB_ANDROID_REWARDED_VIDEO_UNIT_ID";
			//sponsor
			public const string InterstitialChartboost = "YOUR_ADMOB_ANDROID_INTERSTITIAL_CHARTBOOST_UNIT_ID";
		}
	}

	#endregion /*Admob Units*/

	#region Orentation/Aspect ratio related
	public class SupportedAspectRatio
	{
		public const float MIN_ASPECT_RATIO		= 1.3f;
		public const float MAX_ASPECT_RATIO 	= 2.2f;
		public const float CANVAS_SCALOR_MIN_AR = 1.3333f;
		public const float CANVAS_SCALOR_MAX_AR = 1.7778f;
	}
	#endregion

	#region notification
	public class AndroidNotificationIcons
	{
		public const string CURRENCY_ICON 	= "currency";
		public const string LIFE_ICON 		= "life";
		public const string SPIN_WHEEL_ICON = "spinwheel";
		public const string DEFAULT_ICON 	= "gameicon";
		public const string PUFFY_ICON = "puffy";
	}

	/// <summary>
	/// Language code seen on the previous CheckLanguage call; it starts null.
	/// </summary>
	static string lastLanguage;
	/// <summary>
	/// Must run before each lazy getter's null check: when the code differs from the last one seen,
	/// it nulls all four cached lists so the getter rebuilds its list through TextStrings.
	/// lastLanguage is updated afterwards, so only the first call after a language switch clears
	/// the caches.
	/// </summary>
	static void CheckLanguage()
	{
		if (lastLanguage != TextStrings.Instance.LanguageCode)
		{
			missYouText = null;
			sharingText = null;
			rateMeText = null;
			inviteFacebook = null;
		}

		lastLanguage = TextStrings.Instance.LanguageCode;
	}

	static string[] missYouText;
	public static string[] GetMissYouNotificationText()
	{
		CheckLanguage ();

		if (missYouText == null)
		{
			missYouText = new string[]
			{
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_1 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_2 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_3 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_4 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_5 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_6 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_7 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_8 ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_NOTI_MSG_9, GAME_NAME ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_NOTI_MSG_10 )
			};
		}

		// Shuffle is applied to the cached array on every call, and that same instance is returned
		// rather than a copy, so any change a caller makes to it persists until the language
		// changes.
		missYouText.Shuffle();
		return missYouText;
	}
	#endregion

	#region Social Media Text
	static string[] sharingText;
	/// <summary>
	/// Picks one of fifteen sharing lines, each formatted with GAME_NAME; the list is built once
	/// per language.
	/// </summary>
	public static string GetSharingTextWithoutLink()
	{
		CheckLanguage ();

		if (sharingText == null)
		{
			sharingText = new string[]
			{
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_1, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_2, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_3, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_4, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_5, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_6, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_7, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_8, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_9, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_10, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_11, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_12, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_13, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_14, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_SHARE_TEXT_15, GAME_NAME ),
			};
		}

		return sharingText.pickRandom ();
	}

	/// <summary>
	/// A random sharing line, then a space, then GAME_LINK.
	/// </summary>
	public static string GetSharingText()
	{
		return GetSharingTextWithoutLink() + " " + GAME_LINK;
	}

	static string[] rateMeText;
	/// <summary>
	/// Seven rating prompts, of which only the sixth is formatted with GAME_NAME; one is picked at
	/// random per call.
	/// </summary>
	public static string RateMeDialog()
	{
		CheckLanguage ();

		if (rateMeText == null)
		{
			rateMeText = new string[]
			{
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_1 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_2 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_3 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_4 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_5 ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_RATE_TEXT_6, GAME_NAME ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_RATE_TEXT_7 )
			};
		}

		return rateMeText.pickRandom ();
	}

	static string[] inviteFacebook;
	/// <summary>
	/// Eight invite lines: four are formatted with GAME_NAME, and the last comes from the
	/// play-with-friends row.
	/// </summary>
	public static string FbInviteDialog()
	{
		CheckLanguage ();

		if (inviteFacebook == null)
		{
			inviteFacebook = new string[]
			{
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_1, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_2, GAME_NAME ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_3, GAME_NAME ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_4 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_5 ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_6 ),
				TextStrings.GetFmt( Google2u.Localization.rowIds.ID_INVITE_FRIENDS_TEXT_7, GAME_NAME ),
				TextStrings.Get ( Google2u.Localization.rowIds.ID_PLAY_FRIENDS )
			};
		}

		return inviteFacebook.pickRandom ();
	}

	/// <summary>
	/// Non-English players get the single localized taunt row. English players get one of five
	/// fixed lines ending in GAME_LINK. Nothing is cached, so the array is rebuilt on each call.
	/// </summary>
	public static string GetBooMessage()
	{
		if (!TextStrings.Instance.IsEnglish ()) 
		{
			return TextStrings.Get( Google2u.Localization.rowIds.ID_BOO_TEXT ) ;
		}

		return new string[]
		{
			"Ha ha, I beat your score buddy! - " + GAME_LINK,
			"I am the best, you cannot beat me! - " + GAME_LINK,
			"Dare to catch me if you can? I am the king! - " + GAME_LINK,
			"You think you can beat me? - " + GAME_LINK,
			"I just beat you in this game, buddy! - " + GAME_LINK
		}.pickRandom();
	}
	/// <summary>
	/// For other languages the localized row is formatted with the level. For English, the plain
	/// taunt and a random level line with the level filled in are both passed to the string
	/// overload of pickRandom.
	/// </summary>
	public static string GetBooMessage(int level)
	{
		if (!TextStrings.Instance.IsEnglish ()) 
		{
			return TextStrings.GetFmt( Google2u.Localization.rowIds.ID_BOO_LEVEL_TEXT, level ) ;
		}

		return GetBooMessage().pickRandom
			(
				new string[]
				{
					string.Format("Ha ha, I beat your score in level {0} - {1}", level, GAME_LINK),
					string.Format("Who's the boss now? I beat your score in level {0} - {1}", level, GAME_LINK),
					string.Format("Catch me if you can? I am leading in level {0} - {2}", level, GAME_NAME, GAME_LINK)
				}.pickRandom()
			);
	}
	/// <summary>
	/// Same pattern as GetBooMessage, with three fixed English lines.
	/// </summary>
	public static string GetChasingMessage()
	{
		if (!TextStrings.Instance.IsEnglish ()) 
		{
			return TextStrings.Get ( Google2u.Localization.rowIds.ID_CHASING_TEXT ) ;
		}

		return new string[]
		{
			"Ha ha, I beat you score buddy - " + GAME_LINK + " !!!",
			"I am the best, you cannot beat me - " + GAME_LINK,
			"Dare to catch me if you can? I am the king - " + GAME_LINK,
	}.pickRandom();
	}
	/// <summary>
	/// Mirrors GetBooMessage(int): the same three level lines are combined with a chase line
	/// through pickRandom.
	/// </summary>
	public static string GetChasingMessage(int level)
	{
		if (!TextStrings.Instance.IsEnglish ()) 
		{
			return TextStrings.GetFmt( Google2u.Localization.rowIds.ID_CHASING_LEVEL_TEXT, level ) ;
		}

		return GetChasingMessage().pickRandom
			(
				new string[]
				{
					string.Format("Ha ha, I beat your score in level {0} - {1}", level, GAME_LINK),
					string.Format("Who's the boss now? I beat your score in level {0} - {1}", level, GAME_LINK),
					string.Format("Catch me if you can? I am leading in level {0} - {2}", level, GAME_NAME, GAME_LINK)
				}.pickRandom()
			);
	}
	#endregion
}
