/*
 * After the base click handling, and only if the boost is unlocked and a BoostDialogUI exists,
 * passes the press to the dialog and turns the waiting bubble into this boost's bubble type.
 */
using UnityEngine;
using Welrinor;

public class TutorialBoostButton : WelrinorButtonInteractable {

    public BoostType myBoost;

    protected override void OnClick()
    {
        base.OnClick();
        if (!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myBoost) || !WelrinorSingletonSafe<BoostDialogUI>.HasInstance)
            return;
        WelrinorSingletonSafe<BoostDialogUI>.Instance.BoostButtonPressed(myBoost, transform);

        WelrinorSingletonScene<GameplayController>.Instance.ConvertWaitingToBoostBubble(myBoost.GetBoostBubbleType());
    }

}
