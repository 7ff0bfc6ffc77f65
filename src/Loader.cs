/*
 * Boots the game: Awake sets up input, logging and the core singletons, and Start loads level data
 * and launches StartGameCoroutine. The coroutine loads UILOADER, runs LoadData, loads GAMELOADER,
 * initializes LoginManager and waits. It then loads MENU, keeping the HomeCanvas hidden until
 * WelrinorLoading reports completion. DontDestroyOnLoad keeps this object, and with it the
 * coroutine, alive across those loads until it destroys itself at the end.
 */
using UnityEngine;
using System.Collections;
using Welrinor;
using Welrinor.Dalmelix.API;
using SA.Common.Pattern;
using TMPro;

public class Loader : MonoBehaviour 
{	
	public WelrinorLog.LoggingLevel logging;
	public bool fresh;
    public bool forceAddDelay = true;

	/// <summary>
	/// Error and Warning map to the matching Unity log types; every other level, Debug included,
	/// maps to Log.
	/// </summary>
	LogType GetUnityLogType()
	{
		if (logging == WelrinorLog.LoggingLevel.Error) 
		{
			return LogType.Error;
		} 
		else if (logging == WelrinorLog.LoggingLevel.Warning)
		{
			return LogType.Warning;
		}
		return LogType.Log;
	}

	/// <summary>
	/// Core services start here, before any scene loads; later services start in LoadData once
	/// the UILOADER scene is loaded.
	/// </summary>
	void Awake()
	{
		Input.multiTouchEnabled = false;

		DontDestroyOnLoad(gameObject);

		// Only the chosen log type gets script-only stack traces; other types keep their settings.
		Application.SetStackTraceLogType(GetUnityLogType(), StackTraceLogType.ScriptOnly);

		WelrinorLog.SetLoggingLevel(logging);

        UnbiasedTime.Instance.Initialize();
        WelrinorSingleton<WelrinorUpdateManager>.Instance.Initialize();
        WelrinorSingleton<LocalAnalytics>.Instance.Initialize();
        WelrinorSingleton<WelrinorSetting>.Instance.Initialize();
        WelrinorSingleton<WelrinorTween>.Instance.Initialize();
        WelrinorSingleton<WelrinorEventManager>.Instance.Initialize();
        WelrinorSingleton<WelrinorIdentifiers>.Instance.Initialize();
        WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.Initialize();
        WelrinorSingleton<PlayGiftManager>.Instance.Initialize();
        WelrinorSingleton<FacebookManager>.Instance.Initialize();
        WelrinorSingleton<WelrinorSceneManager>.Instance.Initialize();
        WelrinorUILib.GetMyLerpResolution(true);
	}

    /// <summary>
    /// IsNewFreshUser(100) is the same test StartGameCoroutine uses for its extra delay.
    /// </summary>
    public bool IsNewInstallation
    {
        get
        {
            return WelrinorSingleton<LocalAnalytics>.Instance.IsNewFreshUser(100);
        }
    }

	// Use this for initialization
	void Start () 
	{
        // The frame rate is capped at 60 before level data and scenes load.
        Application.targetFrameRate = 60;

        WelrinorSingleton<LevelsConfigDownloader>.Instance.Initialize();

        GlobalData.LoadLevelData(false);

        StartCoroutine (StartGameCoroutine ());

        Debug.LogWarning("--------------------");
		Debug.LogWarning(Application.platform + " : App.dataPath = " + Application.dataPath);
		Debug.LogWarning(Application.platform + " : App.persistentDataPath = " + Application.persistentDataPath);
		Debug.LogWarning(Application.platform + " : App.streamingAssetsPath = " + Application.streamingAssetsPath);
		Debug.LogWarning("--------------------");
	}	
		
	void LoadData()
	{
        // Debug is the only logging level that turns on this service's verbose flag.
        WelrinorSingleton<Welrinor.Dalmelix.Dalmelix>.Instance.Initialize("YOUR_IDENTITY_POOL_ID", logging == WelrinorLog.LoggingLevel.Debug);

        WelrinorSingleton<WebCacher>.Instance.Initialize();
        WelrinorSingleton<InMemoryMap>.Instance.Initialize();
        WelrinorSingleton<DownloadImage>.Instance.Initialize();
        WelrinorSingleton<TwitterManager>.Instance.Initialize();
        WelrinorSingleton<DalmelixAPI>.Instance.Initialize();
        WelrinorSingleton<GameServiceManager>.Instance.Initialize();
        WelrinorSingleton<ScoreManager>.Instance.Initialize();
        WelrinorSingleton<AppInfoReader>.Instance.Initialize();
        WelrinorSingleton<LocalNotifications>.Instance.Initialize();
        // BillingManager is first initialized here, after UILOADER has loaded. BuyDialog and
        // InAppItem read it, and ShowEnableBilling re-runs this Initialize after its dialog
        // closes.
        WelrinorSingleton<BillingManager>.Instance.Initialize();
        WelrinorSingleton<ItemManager>.Instance.Initialize();
        WelrinorSingleton<UnlockManager>.Instance.Initialize();
        WelrinorSingleton<BoostManager>.Instance.Initialize();
        WelrinorSingleton<SaleManager>.Instance.Initialize();
        WelrinorSingleton<BubbleThemeManager>.Instance.Initialize();
        WelrinorSingleton<AdminGiftChecker>.Instance.Initialize();
        WelrinorSingleton<WelrinorSocialRewarder>.Instance.Initialize();
        WelrinorSingleton<WelrinorQuestManager>.Instance.Initialize();
        WelrinorSingleton<WelrinorMapAchievementManager>.Instance.Initialize();
        WelrinorSingleton<AppInstallChecker>.Instance.Initialize();
		Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
        WelrinorSingleton<WelrinorPushManager>.Instance.Initialize();
		WelrinorSingleton<LevelUpMonitor>.Instance.Initialize();
        WelrinorSingleton<WelrinorIosRecorder>.Instance.Initialize();
        WelrinorSingleton<GiftSharingManager>.Instance.Initialize();
        WelrinorSingleton<AdvManager>.Instance.Initialize();
        WelrinorSingleton<WelrinorLoginReporter>.Instance.Initialize();
        WelrinorSingleton<ViewPortRectManager>.Instance.Initialize();
        WelrinorSingleton<WelrinorDynamicLink>.Instance.Initialize();
        WelrinorSingleton<WelrinorPushNotification>.Instance.Initialize();
        WelrinorSingleton<WelrinorFirebaseManager>.Instance.Initialize();
        WelrinorSingleton<BonusLevelManager>.Instance.Initialize();
    }

	IEnumerator StartGameCoroutine ()
	{
        WelrinorSingletonSafe<WelrinorLoading>.Instance.Show();

		AsyncOperation loader = WelrinorSceneManager.LoadSceneAsync(Constants.Levels.UILOADER);

		yield return new WaitUntil (() => loader.isDone);

		// LoadData runs only after the UILOADER scene has finished loading, and before the
		// GAMELOADER scene and login.
		LoadData();

		loader = WelrinorSceneManager.LoadSceneAsync(Constants.Levels.GAMELOADER);

		yield return new WaitUntil (() => loader.isDone);

		// Login starts after the GAMELOADER scene, so GameServiceManager calls made before this
		// report as not connected.
		WelrinorSingleton<LoginManager>.Instance.Initialize();

		// One second always passes here. A second one is added when forceAddDelay is set, which is
		// its default, or when the user counts as fresh, so a default run waits two seconds before
		// loading MENU.
		yield return new WaitForSeconds(1);

        if (forceAddDelay || WelrinorSingleton<LocalAnalytics>.Instance.IsNewFreshUser (100)) 
        {
            yield return new WaitForSeconds(1);
        }

		loader = WelrinorSceneManager.LoadSceneAsync(Constants.Levels.MENU);

		yield return new WaitUntil (() => loader.isDone);

        // HomeCanvas stays hidden until the loading screen reports completion, so it never shows
        // underneath the loading overlay.
        HomeCanvas home = FindObjectOfType<HomeCanvas>();
        home.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        yield return new WaitUntil (() => WelrinorSingletonSafe<WelrinorLoading>.Instance.isLoadingComplete);

        WelrinorSingletonSafe<WelrinorLoading>.Instance.Hide();
        
        home.gameObject.SetActive(true);

        // Waits one frame after the home canvas is shown before this loader destroys itself.
        yield return null;

        Destroy(gameObject);
	}
}
