/*
 * Highlights one button over a dark background. Show sets up the highlight, and Reset undoes it
 * and clears the button's click listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OverlayButtonController : MonoBehaviour
{
    public enum OverlayItem
    {
        NONE,
        FREE_TREASURE,
        SPIN_WHEEL,
        

    }
    [SerializeField] Button darkBGOverlay;
    [SerializeField] Welrinor.WelrinorButtonInteractable overlayButton;
    [SerializeField] GameObject pointingHand;
    [SerializeField] GameObject highLightBG;

    private void SetUpOverlay(OverlayItem overlayItem, Action onClick)
    {
        // The listener runs the caller's action and then the dark background's own click
        // listeners, so a click on the highlighted button also does what a background click does.
        overlayButton.AddOnClick(() =>
        {
            onClick();
            darkBGOverlay.onClick.Invoke();
        });
        pointingHand.gameObject.SetActive(true);
        //BG overlay
        darkBGOverlay.enabled = false;
        highLightBG.SetActive(true);
    }
    public void Reset()
    {
        // Drops every listener on the button, including the ones added in SetUpOverlay.
        overlayButton.GetComponent<Button>().onClick.RemoveAllListeners();
        pointingHand.gameObject.SetActive(false);
        //BG overlay
        darkBGOverlay.enabled = true;
        highLightBG.SetActive(false);
    }
    public void Show(OverlayItem overlayItem, Action onClick)
    {
        // NONE leaves everything as it is; FREE_TREASURE, SPIN_WHEEL and any other value all set
        // up the overlay the same way.
        switch (overlayItem)
        {
            case OverlayItem.NONE:
                break;
            case OverlayItem.FREE_TREASURE:
            case OverlayItem.SPIN_WHEEL:
            default:
                SetUpOverlay(overlayItem, onClick);
                break;
        }
    }
}
