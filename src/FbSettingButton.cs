/*
 * Shows the player's Facebook state on the settings button and switches it on click. When logged
 * in, it shows the photo, the frame and the Disconnect text; otherwise it shows Connect with no
 * photo. While enabled, Check reruns on login, on logout and on leaderboard data refresh, and once
 * on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

//fb setting button in the setting page
public class FbSettingButton : WelrinorButtonInteractable
{
    public Image photo;
    public Image frame;
    public WelrinorText connectText;

    void OnEnable()
    {
        base.OnEnable();
        // Each handler is removed before being added, so repeated enables keep a single
        // subscription.
        FacebookManager.OnLogin -= Check;
        FacebookManager.OnLogin += Check;
        SPFacebook.OnLogOut -= Check;
        SPFacebook.OnLogOut += Check;
        DalmelixLBCanvas.DataRefreshed -= Check;
        DalmelixLBCanvas.DataRefreshed += Check;
        Check();
    }

    void OnDisable()
    {
        base.OnDisable();
        FacebookManager.OnLogin -= Check;
        SPFacebook.OnLogOut -= Check;
        DalmelixLBCanvas.DataRefreshed -= Check;
    }

    void Check()
    {
        if (FacebookManager.Instance.IsLoggedIn)
        {
            // An invalid photo leaves the current sprite in place rather than clearing it.
            if (DownloadImage.Instance.IsValidTex2D(DalmelixLBCanvas.Instance.MyPhoto))
            {
                photo.overrideSprite = WelrinorUILib.SpriteFromTexture2d(DalmelixLBCanvas.Instance.MyPhoto);
            }
            frame.gameObject.SetActive(true);
            connectText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_DISCONNECT));
        }
        else
        {
            photo.overrideSprite = null;
            frame.gameObject.SetActive(false);
            connectText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_CONNECT));
        }
    }

    void ShowDisconnectDialog()
    {
        WelrinorDialog.Instance.Show(TextStrings.Get(Google2u.Localization.rowIds.ID_FB_LOGOUT_WARNING), TextStrings.Get(Google2u.Localization.rowIds.ID_LOGOUT),
            new string[] { TextStrings.Get(Google2u.Localization.rowIds.ID_YES), TextStrings.Get(Google2u.Localization.rowIds.ID_NO) }, true,
            WelrinorSingletonSafe<SpriteLoader>.Instance.others.warningIcon).Closed += (result) =>
        {
            // The chosen button comes back as its localized text, so it is compared against the
            // same Yes string.
            if (result == TextStrings.Get(Google2u.Localization.rowIds.ID_YES))
            {
                SPFacebook.Instance.Logout();
            }
        };
    }

    protected override void OnClick()
    {
        base.OnClick();
        // Logged-in players get a confirmation dialog before logout; everyone else logs in
        // directly.
        if (FacebookManager.Instance.IsLoggedIn)
        {
            ShowDisconnectDialog();
        }
        else
        {
            FacebookManager.Instance.Login();
        }
    }
}
