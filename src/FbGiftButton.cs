/*
 * Button that opens the Facebook gifts panel, with its animation enabled only while app requests
 * are pending. The first click instantiates the FbGiftsUI prefab from Resources under parent and
 * hands it this button's Animation. Later clicks just reactivate that same instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;
using Welrinor;

/// <summary>
/// Deprecated: bbp onwards no gifts
/// </summary>
[Obsolete("fb gifts are deprecated")]
public class FbGiftButton : WelrinorButtonInteractable {

    public Transform parent;

    private FbGiftsUI fbGiftUI;
    private string resourceName = "FbGiftsUI";

    // Use this for initialization
    void Start() {
        GetComponent<Animation>().enabled = SPFacebook.Instance.AppRequests.Count > 0;
    }

    protected override void OnClick() {
        base.OnClick();
        if (fbGiftUI == null) {
            GameObject child = Instantiate(Resources.Load(resourceName)) as GameObject;
            // Passing false keeps the prefab's local layout rather than its world position.
            child.transform.SetParent(parent, false);
            child.name = resourceName;
            child.SetActive(false);
            fbGiftUI = child.GetComponent<FbGiftsUI>();
            fbGiftUI.giftButtonAnimator = GetComponent<Animation>();
        }

        fbGiftUI.gameObject.SetActive(true);
    }
}
