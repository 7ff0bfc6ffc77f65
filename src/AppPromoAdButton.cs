/*
 * Shows an icon button for another app. Start hides the button and shows the backup; it looks for
 * an app only once the player's highest level reaches a threshold that depends on the scene. The
 * least-viewed icon is then downloaded, and only its arrival shows the button and hides the
 * backup. Once an icon is shown, the view is recorded and the next least-viewed icon and
 * interstitial are prefetched. A click reports the scene, then either opens the app directly or
 * shows the promotion panel.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.SceneManagement;
using Google2u;

public class AppPromoAdButton : CancelAutoPlayButton 
{    
    public UnityEngine.UI.Image img;
    public UnityEngine.Animation anim;
    public bool directAppStore;
    public WelrinorPivot pivot;
    public WelrinorText gameName;
    private PromoApp myApp;
    public GameObject backupButton;
    private string iconUrl;

    /// <summary>
    /// This hides the base Awake, so it calls that first and then falls back to an Image on this
    /// object when none was assigned.
    /// </summary>
    new void Awake()
    {
        base.Awake();
        if( img == null ) img = GetComponent<UnityEngine.UI.Image>();        
    }

    private int GetMinCrossPromoteLevel()
    {
        // The game scene needs a higher unlocked level (21) than other scenes (16) before
        // promoting.
        if( SceneManager.GetActiveScene().buildIndex == Constants.Levels.GAME )
        {
            return UnlockManager.CrossPromoteLevelGame;
        }
        else
        {
            return UnlockManager.CrossPromoteLevelMap;
        }
    }

	public void Start()
    {        
        gameObject.SetActive( false );
        if ( backupButton != null )
            backupButton.SetActive( true );

	    if( WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked >= GetMinCrossPromoteLevel() )
        {
            myApp = WelrinorSingleton<AppInstallChecker>.Instance.GetAppToPromote();
            if( myApp != null )   
            {             
                DownloadPromoAppIcons( myApp );
            }
        }
	}

    private void DownloadPromoAppIcons( PromoApp app )
    { 
        myApp = app;

        if ( gameName != null )
            gameName.Set( GetRandomName( app.name ) );
        
        // When no icon URL comes back, no download starts and the button stays hidden.
        iconUrl = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed( app.iconUrls );
        if( !string.IsNullOrEmpty( iconUrl ) )
        {
            WelrinorSingleton<DownloadImage>.Instance.Download( iconUrl, IconDownloaded, false);    
        }
    }

    void CacheOnFile(Texture2D icon)
    {
        // This only destroys the texture it is handed, so the prefetch downloads keep no texture
        // in memory here.
        Destroy( icon );
    }

    void IconDownloaded( Texture2D icon )
    {
        // The download can finish after this button is destroyed, and a null icon leaves the
        // backup in place.
        if( icon != null && this != null )
        {
            if ( backupButton != null )
                backupButton.SetActive( false );
            gameObject.SetActive( true );
            img.sprite = WelrinorUILib.SpriteFromTexture2d( icon );
            if( anim != null )
                anim.Play();

            if( !string.IsNullOrEmpty( iconUrl ) )
            {
                // The view is recorded before the next least-viewed icon is chosen, so that choice
                // counts this showing.
                WelrinorSingleton<AppInstallChecker>.Instance.Viewed( iconUrl );
            }

            string url = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed( myApp.iconUrls );
            if( !string.IsNullOrEmpty( url ) )
            {
                WelrinorSingleton<DownloadImage>.Instance.DownloadValid( url, CacheOnFile,false);    
            }

            url = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed( myApp.interstitialUrls );
            if( !string.IsNullOrEmpty( url ) )
            {
                WelrinorSingleton<DownloadImage>.Instance.DownloadValid( url, CacheOnFile,false);    
            }
        }        
    }    

	protected override void OnClick () {
		base.OnClick ();
        // The map scene is reported as the map, any other scene as gameplay.
        WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Button", "WelrinorCrossPromo", SceneManager.GetActiveScene().buildIndex == Constants.Levels.MAP ? "MapCrossPromo" : "GameCrossPromo" );

		if( myApp != null )
        {
            // Going straight to the store needs both the flag and a high enough level; otherwise
            // the panel opens at the given pivot.
            if( directAppStore && WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.GetMaxLevel() >= UnlockManager.DIRECT_APP_STORE_LEVEL ) 
            {
                WelrinorSingletonSafe<CrossPromoUI>.Instance.OpenApp( myApp ); 
            }
            else
            {
                WelrinorSingletonSafe<CrossPromoUI>.Instance.Show( myApp, pivot:pivot );
            }
		}
		else 
		{
			WelrinorLog.Error( "Showing cross promotion icon for null advertisement" );
			WelrinorSingleton<Welrinor.AdvManager>.Instance.ShowRewardedVideo();
            return;
		} 
	}

	public string GetRandomName( string gameName )
	{				
		// A roll under 0.75 keeps the real name, about three times in four; up to 0.9 it shows the
		// free-game text, and otherwise the new-game text.
		float roll = Random.value;
		
		if( roll < 0.75f )
		{
			return gameName;
		}
		else if ( roll > 0.75f && roll < 0.9f )
		{
			return TextStrings.Get( Google2u.Localization.rowIds.ID_FREE_GAME );
		}
		else
		{
			return TextStrings.Get( Google2u.Localization.rowIds.ID_NEW_GAME );
		}
	}
}
