/*
 * On click, clears the queued level and formats the earned stars against three per counted level
 * in a large coloured line. It then opens the leaderboard popup with a dialog around that text.
 * Closing the dialog closes the leaderboard plane, if the popup canvas still exists.
 */
using rowIds = Google2u.Localization.rowIds;
using Welrinor;

public class TotalStarButton : WelrinorButtonInteractable
{
    public TotalStarsCounter counter;

    protected override void OnClick()
    {
        base.OnClick();
        LevelSelectController.QueuedLevel = 0;
        // For example, 40 stars over 20 levels gives "40/60".
        string starsText = counter.totalStars + "/" + 3 * counter.totalLevels;
        if (TextStrings.IsRTL) starsText = starsText.Reverse();
        string text = string.Format("\n<size=60><color=#FACF00FF>{0}</color></size>\n", starsText);
        // For right-to-left text the numbers are reversed first, then the whole marked-up line.
        if (TextStrings.IsRTL) text = text.Reverse();

        WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DALMELIX_LEADERBOARD, "TotalStarButton", WelrinorPivot.None, 99);
        WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(string.Format(TextStrings.Get(rowIds.ID_EARNED_STARS_TEXT), text) + TextStrings.Get(rowIds.ID_EARNED_STARS_TEXT_NEW), TextStrings.Get(rowIds.ID_EARNED_STARS),
            null,
            true,
            WelrinorSingletonSafe<SpriteLoader>.Instance.iconStarPopUp, TweenMe.ShowEffect.Scale0to1, WelrinorPivot.None, "earn star2", true).Closed += (string res) =>
        {
            if (WelrinorSingletonSafe<PopupCanvas>.HasInstance)
                WelrinorSingletonSafe<PopupCanvas>.Instance.dalmelixLeaderboardPlane.CloseDisable();
        };
    }
}
