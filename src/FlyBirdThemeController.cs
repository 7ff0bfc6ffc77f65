using UnityEngine;
using System.Collections.Generic;
using System;
using Welrinor;

/// <summary>
/// Holds the chosen bird theme, which is HANA until SelectRandomTheme picks from the unlocked
/// fly-bird animals; the candidate list is rebuilt on each call.
/// </summary>
public static class FlyBirdThemeController
{
    public static Animals SELECTED_ANIMAL_THEME = Animals.HANA;

    public static void SelectRandomTheme()
    {
        List<Animals> unlockedFlyBird = new List<Animals>();
        foreach (Animals item in Enum.GetValues(typeof(Animals)))
        {
            if (Extensions.IsFlyBird(item) && UnlockManager.Instance.IsUnlocked(item))
            {
                unlockedFlyBird.Add(item);
            }
        }
        SELECTED_ANIMAL_THEME = WelrinorRandom.pickRandom(unlockedFlyBird);

    }
}
