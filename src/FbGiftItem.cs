/*
 * Fills one row of the Facebook gift list from an app request. Initialize stores the request and
 * accept handler, picks the message and sprites by action type and object id, then shows the
 * sender's name and, when the friend is known, their photo. The photo arrives later through a
 * callback, and once a request is set the row reloads its content whenever the friends list
 * finishes loading. Clicking hands the request to the caller's handler, which reports back through
 * Accepted.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;
using Welrinor;

/// <summary>
/// Deprecated: no gifts from BBP onwards. Only is Blossom and BSM
/// </summary>
[Obsolete("No gifts from BBP onwards. Only is Blossom and BSM")]
public class FbGiftItem : MonoBehaviour {
    public Image playerPhoto;
    public WelrinorText playerName;
    public WelrinorText message;
    public Image actionImage;
    public Image bground;

    public Sprite acceptLife;
    public Sprite acceptGold;
    public Sprite completedSprite;

    public Sprite acceptBg;
    public Sprite giveBg;

    /// <summary>
    /// Caller's handler; it receives the request and a callback to report whether accepting
    /// succeeded.
    /// </summary>
    Action<FB_AppRequest, Action<bool>> onAccept;
    FB_AppRequest req;

    //Configurations ------------------------------------------
    private Sprite sendLife {
        // Send rows reuse the accept sprites, so both directions show the same life and gold
        // icons.
        get {
            return acceptLife;
        }
    }

    private Sprite sendGold {
        get {
            return acceptGold;
        }
    }
    //-----------------------------------------------------------

    void Awake() {
        SPFacebook.OnFriendsDataRequestCompleteAction += FbFriendsLoaded;
    }

    void OnDestroy() {
        SPFacebook.OnFriendsDataRequestCompleteAction -= FbFriendsLoaded;
    }

    public void Initialize(FB_AppRequest req, Action<FB_AppRequest, Action<bool>> onAccept = null) {
        if (req.Object == null) {
            WelrinorLog.Error("FbGiftItem. Initialize Exception Request: " + req);
            // Returns before storing anything, so the row keeps whatever it showed before.
            return;
        }

        if (actionImage != null) {
            actionImage.overrideSprite = null;
            // A reused item may show an earlier request it disabled the button for.
            actionImage.GetComponent<Button>().interactable = true;
        }

        // Set Action Methods
        this.onAccept = onAccept;
        this.req = req;

        // Set Configuration
        SetConfiguration();

        // Load FB Content
        LoadContentFromFb();
    }

    /// <summary>
    /// Loads the friend information from FB.
    /// </summary>
    private void LoadContentFromFb() {
        //Set friend name
        playerName.Set(req.FromName);
        FB_UserInfo user = null;

        // The request's FromName stays unless the player is logged in and the sender is in the
        // friends dictionary. In that case the friend's name replaces it.
        if (SPFacebook.Instance.IsLoggedIn && SPFacebook.Instance.friends != null && SPFacebook.Instance.friends.TryGetValue(req.FromId, out user)) {
            playerName.Set(user.Name);
            WelrinorSPFacebook.Instance.LoadFbUserPhoto(user, SetFriendPhoto, true);
        }

        playerName.GetComponent<TruncateName>().Refresh();
    }

    private void SetFriendPhoto(Texture2D photo) {
        // The this != null test catches a row destroyed while the photo was still loading.
        if (this != null && playerPhoto != null && Welrinor.DownloadImage.Instance.IsValidTex2D(photo)) {
            playerPhoto.overrideSprite = WelrinorUILib.SpriteFromTexture2d(photo);
        }
    }

    private void FbFriendsLoaded(FB_Result res) {
        //friends have been loaded, so update the profile photo
        if (req != null)
            LoadContentFromFb();
    }

    void SetConfiguration() {
        //requests to send out
        if (req.ActionType == FB_RequestActionType.Send) {
            if (req.Object.Id == AppConfig.FB_GIFT_GEM_ID) {
                message.Set(TextStrings.Get(rowIds.ID_NEED_GEMS));
                actionImage.overrideSprite = sendGold;
            }
            else if(req.Object.Id == AppConfig.FB_GIFT_LIFE_ID) {
                message.Set(TextStrings.Get(rowIds.ID_NEED_LIFE));
                actionImage.overrideSprite = sendLife;
            }
            bground.overrideSprite = giveBg;
        }
        //requests from friends
        else if (req.ActionType == FB_RequestActionType.Request) {
            if (req.Object.Id == AppConfig.FB_GIFT_GEM_ID) {
                message.Set(TextStrings.Get(rowIds.ID_SENT_GEMS));
                actionImage.overrideSprite = acceptGold;
            }
            else if(req.Object.Id == AppConfig.FB_GIFT_LIFE_ID) {
                message.Set(TextStrings.Get(rowIds.ID_SENT_LIFE));
                actionImage.overrideSprite = acceptLife;
            }
            bground.overrideSprite = acceptBg;
        }
    }

    public void ButtonClicked() {
        // Disabled before the handler runs, so a second click cannot resend the same request while
        // it is pending.
        actionImage.GetComponent<Button>().interactable = false;
        if (onAccept != null) {
            onAccept(req, Accepted);
        }
    }

    private void Accepted(bool success) {
        if (this != null && actionImage != null) {
            // Success shows completedSprite and leaves the button disabled; failure re-enables it
            // for another try.
            if (success) {
                actionImage.overrideSprite = completedSprite;
            } else {
                actionImage.GetComponent<Button>().interactable = true;
            }
        }
    }
}
