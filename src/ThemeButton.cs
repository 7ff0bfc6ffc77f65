/*
 * Handles a map theme button click: runs the base handling, reports the click to Google Analytics
 * and Firebase, then opens the theme UI.
 */
using UnityEngine;
using Welrinor;

public class ThemeButton : CancelAutoPlayButton
{
    protected override void OnClick()
    {
        base.OnClick();

		WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Button","MapButtonClicked","MapTheme");
        WelrinorFirebaseAnalytics.SendButtonHit("Theme","MapButton");
        WelrinorSingletonSafe<ThemeUI>.Instance.Show();
    }
}
