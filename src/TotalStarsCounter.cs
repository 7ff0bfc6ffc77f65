/*
 * At Start, shows the earned stars over three per level, counting unlocked levels up to MAXLEVEL,
 * and keeps both totals for TotalStarButton.
 */
using UnityEngine;

public class TotalStarsCounter : WelrinorText
{
    public int totalStars;
    public int totalLevels;

    void Start()
    {
        totalStars = LevelPlayerPrefs.GetTotalStars();
        totalLevels = Mathf.Min(BranchPairSetup.MAXLEVEL, LevelPlayerPrefs.GetMaxUnlockedLevel());
        Set(totalStars + "/" + (3 * totalLevels).ToString());
    }
}
