/*
 * Groups compile-time constants into nested classes: scene build indexes with three helpers that
 * test the active scene, and two parallel sets of analytics strings and integer indexes, one under
 * Firebase and one under Analytics. Nothing here holds state; the only code is the Levels helpers,
 * which ask the scene manager each time they are called. Because every value is a const, callers
 * in other assemblies keep the value they were compiled against until they are rebuilt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welrinor
{
    public class Constants
    {
        /// <summary>
        /// Build indexes of the scenes, so these numbers only hold while the scene list in the
        /// build settings keeps this order; the six values run from 0 to 5 with no gaps, and only
        /// MENU, MAP and GAME have a test method.
        /// </summary>
        public class Levels
        {
            public const int PRELOADER = 0;
            public const int UILOADER = 1;
            public const int GAMELOADER = 2;
            public const int MENU = 3;
            public const int MAP = 4;
            public const int GAME = 5;

            /// <summary>
            /// Reads the active scene on every call, so the answer follows scene loads; with scenes
            /// loaded additively only the active one is compared, e.g. a map scene at index 4
            /// loaded on top of an active menu scene at index 3 gives true here and false from
            /// IsMap.
            /// </summary>
            public static bool IsMenu () {
                return SceneManager.GetActiveScene ().buildIndex == MENU;
            }

            public static bool IsMap () {
                return SceneManager.GetActiveScene ().buildIndex == MAP;
            }

            public static bool IsGame () {
                return SceneManager.GetActiveScene ().buildIndex == GAME;
            }
        }

        /// <summary>
        /// String names and values for Firebase: user properties, per-hit properties, and for each
        /// event an EVENT_NAME with the parameter keys and allowed values that go with it.
        /// </summary>
        public class Firebase
        {
            public class VirtualCurrencyNames
            {
                public const string GEMS = "Gems";
                public const string SPIN_WHEEL = "SpinWheel";
                /// <summary>
                /// Unlike the other names in this group, this value ends in an underscore.
                /// </summary>
                public const string BOOST_PRE = "Boost_";
            }

            public class ViewedCategoryValues
            {
                public const string ADMIN_GIFT = "AdminGift";
                public const string BUTTON = "Button";
                public const string MAP_BUTTON = "MapButton";
                public const string WELRINOR_CROSS = "WelrinorCross";
                public const string NOTIFICATION = "Notification";
                public const string CLOUD_ERROR = "CloudError";
                public const string LAMBDA_ERROR = "LambdaError";
                /// <summary>
                /// CLOUD_ERROR_PRE and LAMBDA_ERROR_PRE equal CLOUD_ERROR and LAMBDA_ERROR plus a
                /// trailing underscore, so an exact string comparison against one never matches the
                /// other.
                /// </summary>
                public const string UNITY_PRE = "Unity_";
                public const string CLOUD_ERROR_PRE = "CloudError_";
                public const string LAMBDA_ERROR_PRE = "LambdaError_";
            }

            public class ViewedNameValues
            {
                public const string REWARDED_VIDEO = "RewardedVideo";
                public const string LOCAL_GIFT = "LocalGift";
                public const string SPIN_WHEEL = "SpinWheel";
                public const string QUEST = "Quest";
                public const string IN_APP_PRODUCT = "InAppProduct";
                public const string THEME = "Theme";
                public const string SALE = "Sale";
                public const string WHATS_NEXT = "WhatsNext";
                public const string ADD_FRIEND = "AddFriend";
                public const string MAP_CROSS_PROMO = "MapCrossPromo";
                public const string GAME_CROSS_PROMO = "GameCrossPromo";
            }

            public class ContentCategoryValues
            {
                public const string BOOST_PACK_SIZE = "BoostPackSize";
                public const string THEME_CHARACTER = "ThemeCharacter";
                public const string GEMS_ADDED = "GemsAdded";
                public const string BOOST_ADDED = "BoostAdded";
            }

            /// <summary>
            /// Snake-case keys; the first six have integer counterparts of the same names in
            /// Analytics.CustomDimensions, while SCREEN_RESOLUTION and ASPECT_RATIO have none
            /// there.
            /// </summary>
            public class UserProperties
            {
                public const string ADVERTISTING_ID = "adv_id";
                public const string DEVICE_ID = "device_id";
                public const string DALMELIX_ID = "dalmelix_id";
                public const string GAME_SERVICE_ID = "game_service_id";
                public const string FB_ID = "fb_id";
                public const string GAME_LANGUAGE = "game_language";
                public const string SCREEN_RESOLUTION = "screen_resolution";
                public const string ASPECT_RATIO = "aspect_ratio";
            }

            /// <summary>
            /// All four keys reappear by name in Analytics.CustomDimensions, which gives them the
            /// indexes 7 to 10.
            /// </summary>
            public class HitProperties
            {
                public const string SESSION_COUNT = "session_num";
                public const string LEVEL_CONFIG_VERSION = "level_config_version";
                public const string LEVEL_NUM = "level_num";
                public const string GEMS_COUNT = "gems_count";
            }

            /// <summary>
            /// Each nested class pairs one EVENT_NAME with its parameter keys, and the same key
            /// text can sit under several events, for example "source" and "quantity" in both Boost
            /// and Currency, and "path", "error" and "request" in both CloudAPI and Lambda, so a
            /// key only identifies a parameter together with its event name.
            /// </summary>
            public class Events
            {
                public class Notifications
                {
                    public const string EVENT_NAME = "notifications";
                    public const string TITLE_KEY = "title";
                    public const string DESCRIPTION_KEY = "description"; 
                }

                public class Purchase
                {
                    public const string EVENT_NAME = "purchase";
                    public const string SKU_KEY = "sku";
                    public const string TIER_KEY = "tier";
                    public const string TRANSACTION_ID_KEY = "transaction_id";
                    public const string ERROR_KEY = "error";
                    public const string PURCHASE_OBJ_KEY = "purchase_obj";
                    public const string ACTION_KEY = "action";

                    /// <summary>
                    /// Seven distinct capitalized strings; the three verification entries hold
                    /// longer text than their constant names, e.g. VERIFY_PASS is
                    /// "VerificationPass".
                    /// </summary>
                    public class PurchaseActionValues
                    {
                        public const string START = "Start";
                        public const string FINISHED = "Finished";
                        public const string CANCELLED = "Cancelled";
                        public const string VERIFYING = "Verifying";
                        public const string VERIFY_PASS = "VerificationPass";
                        public const string VERIFY_FAIL = "VerificationFail";
                        public const string VERIFY_ERROR = "VerificationError"; 
                    }
                }

                public class LevelMonitor
                {
                    public const string EVENT_NAME = "level_monitor";
                    public const string LEVEL_KEY = "level";
                    public const string BALLS_KEY = "balls";
                    public const string SCORE_KEY = "score";
                    public const string RESULT_KEY = "result";

                    public class ResultValues
                    {
                        public const string WIN = "Win";
                        public const string LOSE = "Lose";
                        public const string LEVEL_UP = "LevelUp";
                    }
                }

                public class Theme
                {
                    /// <summary>
                    /// The event string is "character" rather than any form of the class name, so
                    /// anything matching on the event must use this value.
                    /// </summary>
                    public const string EVENT_NAME = "character";
                    public const string NAME_KEY = "name";
                }

                public class Boost
                {
                    public const string ADDED_EVENT_NAME = "boost_added";
                    public const string SPEND_EVENT_NAME = "boost_spend";
                    /// <summary>
                    /// This key holds "level", the same text as LevelMonitor.LEVEL_KEY.
                    /// </summary>
                    public const string BOOST_KEY = "level";
                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }
                
                public class Currency
                {
                    public const string ADDED_EVENT_NAME = "currency_added";
                    public const string SPEND_EVENT_NAME = "currency_spend";
                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }

                public class Login
                {
                    public const string EVENT_NAME = "login";
                    public const string PLATFORM_KEY = "platform";

                    /// <summary>
                    /// The same five strings as the platform entries in Analytics.Login, kept as
                    /// two separate sets of constants, so changing one set does not carry over to
                    /// the other.
                    /// </summary>
                    public class PlatformValues
                    {
                        public const string DEFAULT = "Default";
                        public const string FACEBOOK = "Facebook";
                        public const string TWITTER = "Twitter";
                        public const string GAME_CENTER = "GameCenter";
                        public const string GOOGLE = "Google"; 
                    }
                }

                public class CloudAPI
                {
                    public const string EVENT_NAME = "cloud_api";
                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                public class Lambda
                {
                    public const string EVENT_NAME = "lambda";
                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                /// <summary>
                /// One event name and eight parameter keys for screen size and device details;
                /// ASPECT_RATIO_KEY has the same text as UserProperties.ASPECT_RATIO.
                /// </summary>
                public class SystemInfo
                {
                    public const string EVENT_NAME = "system_info";
                    public const string WIDTH_KEY = "width";
                    public const string HEIGHT_KEY = "height";
                    public const string ASPECT_RATIO_KEY = "aspect_ratio";
                    public const string SYSTEM_LANGUAGE_KEY = "system_language";
                    public const string OPERATING_SYSTEM_KEY = "operating_system";
                    public const string DEVICE_MODEL_KEY = "device_model";
                    public const string DEVICE_NAME_KEY = "device_name";
                    public const string DEVICE_TYPE_KEY = "device_type";
                }

                public class UnityErrors
                {
                    public const string EVENT_NAME = "errors";
                    public const string LOG_TYPE_KEY = "log_type";
                    public const string ERROR_KEY = "error";
                    public const string STACK_TRACE_KEY = "stack_trace";
                    public const string SCREEN_KEY = "screen";
                }

                public class AdminGift
                {
                    public const string EVENT_NAME = "admin_gift";
                    public const string GIFT_ID = "gift_id";
                    public const string GIFT_MESSAGE = "gift_message";
                }
            }
        }

        /// <summary>
        /// Labels with CATEGORY entries and integer dimension indexes, written in PascalCase or
        /// with spaces, unlike the snake_case keys under Firebase.
        /// </summary>
        public class Analytics
        {
            public class PurchaseSource
            {
                public const string BUY_DIALOG = "BuyDialog";
                public const string IN_APP_BUTTON = "InAppButton";
                public const string MAP_AD_POPUP = "MapAdPopup";
                /// <summary>
                /// Joins MAP_AD_POPUP and "Sale" with a dot, the only source value here that
                /// contains one.
                /// </summary>
                public const string MAP_AD_POPUP_SALE = "MapAdPopup.Sale";
                public const string LEVELUP_BUTTON = "LevelUpButton";
                public const string SHOP = "Shop";
                public const string CONTINUE = "Continue";
                public const string BOOST = "Boost";
                public const string LIFE = "Life";
                public const string SALE_BUTTON = "SaleButton";
                public const string SPIN_WHEEL = "SpinWheel";
            }

            public class Notifications
            {
                public const string CATEGORY = "Notifications";
            }

            public class Currency
            {
                /// <summary>
                /// GEMS and BOOST repeat texts found elsewhere: "Gems" is also
                /// VirtualCurrencyNames.GEMS and "Boost" is also PurchaseSource.BOOST.
                /// </summary>
                public const string GEMS = "Gems";
                public const string BOOST = "Boost";
                public const string ADD = "Added";
                public const string SPEND = "Spend";
            }

            public class Social
            {
                public const string SHARED = "Shared";
                public const string VIDEO = "Buy";
                public const string PHOTO = "Gifted";
                public const string GIFT = "Spend";
            }

            /// <summary>
            /// The ten indexes are distinct and together cover 1 through 10, but not in declaration
            /// order: LEVEL_CONFIG_VERSION is 10 while LEVEL_NUM and GEMS_COUNT take 8 and 9, so a
            /// new entry needs an index not yet listed.
            /// </summary>
            public class CustomDimensions
            {
                public const int ADVERTISTING_ID = 1;
                public const int DEVICE_ID = 2;
                public const int DALMELIX_ID = 3;
                public const int GAME_SERVICE_ID = 4;
                public const int FB_ID = 5;
                public const int GAME_LANGUAGE = 6;
                public const int SESSION_COUNT = 7;
                public const int LEVEL_CONFIG_VERSION = 10;
                public const int LEVEL_NUM = 8;
                public const int GEMS_COUNT = 9;
            }

            public class Login
            {
                public const string CATEGORY = "Login";
                public const string DEFAULT = "Default";
                public const string FACEBOOK = "Facebook";
                public const string TWITTER = "Twitter";
                public const string GAME_CENTER = "GameCenter";
                public const string GOOGLE = "Google";
            }

            public class Buttons
            {
                /// <summary>
                /// The same text as Firebase ViewedCategoryValues.BUTTON.
                /// </summary>
                public const string CATEGORY = "Button";
                /// <summary>
                /// The only label in this class that contains a space.
                /// </summary>
                public const string RATE_ME = "Rate Me";
                public const string PLUS_ONE = "PlusOne";
                public const string FB_LOGIN = "FacebookLogin";
                public const string GUEST_LOGIN = "GuestLogin";
                public const string BUY_DIALOG = "BuyDialog";
                public const string THEME_CHARACTER_SELECTED = "ThemeCharacterSelected";
                public const string THEME_DRAGON_SELECTED = "ThemeDragonSelected";
                /// <summary>
                /// The two buttons below equal Firebase ViewedNameValues.MAP_CROSS_PROMO and
                /// GAME_CROSS_PROMO, while this value differs from
                /// ViewedCategoryValues.WELRINOR_CROSS by its "Promo" ending.
                /// </summary>
                public const string CROSSPROMO = "WelrinorCrossPromo";
                public const string MAP_CROSSPROMO_BUTTON = "MapCrossPromo";
                public const string GAME_CROSSPROMO_BUTTON = "GameCrossPromo";
            }

            public class MapButtons
            {
                /// <summary>
                /// One shared action string; every other entry here is "Map" followed by a button
                /// name.
                /// </summary>
                public const string ACTION = "MapButtonClicked";
                public const string MAP_QUEST_BUTTON = "MapQuest";
                public const string MAP_THEME_BUTTON = "MapTheme";
                public const string MAP_WHATSNEXT_BUTTON = "MapWhatsNext";
                public const string MAP_ADDFRIEND_BUTTON = "MapAddFriend";
                public const string MAP_SPINWHEEL_BUTTON = "MapSpinWheel";
                public const string MAP_LOCALGIFT_BUTTON = "MapLocalGift";
                public const string MAP_INAPPPRODUCT_BUTTON = "MapInAppProduct";
                public const string MAP_SALE_BUTTON = "MapSale";
                public const string MAP_REWARDEDVIDEO_BUTTON = "MapRewardedVideo";
            }
        }
    }
}
