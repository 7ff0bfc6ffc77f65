/*
 * Drives a paged picker that steps through one list of themes at a time, chosen by selectedTab,
 * and shows the entry at the current position. Next and Prev move index. Show wraps index into the
 * current tab's order array, clears the lock, select and selected overlays, then calls the Set
 * overload for that entry's type. Each Set writes the entry's name, asks UnlockManager for the
 * lock state and required level, and has CharactersUI display the entry. SelectClicked applies the
 * shown character or dragon through BubbleThemeManager and then redraws.
 */
using System;
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;

public class TabManager : MonoBehaviour {

	public TextMeshProUGUI tabText;
	public Image lockedImg;
	public WelrinorText nameText;
	public WelrinorText lockDesc;

    public GameObject lockObj;
    public GameObject selectObj;
    public GameObject selectedObj;
	public CharacterLockedIcons characterLockedIcon;

	[System.Serializable]
	public class CharacterLockedIcons {
		public Sprite bear;
		public Sprite cat;
		public Sprite fox;
		public Sprite rabbit;
		public Sprite squirrel;
		public Sprite raccoon;
	}

	/// <summary>
	/// Position in the current tab's order array; Next and Prev may push it one step out of range,
	/// and Show wraps it back before it is used.
	/// </summary>
	private int index;
	private TabButton[] tabButtons;
	/// <summary>
	/// Chooses which order array Show pages through; NONE matches no branch, so Show then only
	/// hides the overlays.
	/// </summary>
	public TabType selectedTab;

    /// <summary>
    /// Display order of the character tab, starting with Random; Next walks the entries in this
    /// order.
    /// </summary>
    private CharacterTheme[] characterOrder = {
		CharacterTheme.Random,
		CharacterTheme.PlrCharacter_1,
		CharacterTheme.PlrCharacter_5,
		CharacterTheme.PlrCharacter_3,
		CharacterTheme.PlrCharacter_4,
		CharacterTheme.PlrCharacter_2,
		CharacterTheme.PlrCharacter_6
	};

    private RescueBirdTheme[] babyBirdOrder = {
		RescueBirdTheme.FlyAway_Bird_Pink,
		RescueBirdTheme.Attacking_Bird_First,
		RescueBirdTheme.FlyAway_Bird_Blue,
		RescueBirdTheme.FlyAway_Bird_Green,
		RescueBirdTheme.FlyAway_Bird_Yellow,
		RescueBirdTheme.Attacking_Bird_Second,
		RescueBirdTheme.FlyAway_Bird_Purple,
		RescueBirdTheme.FlyAway_Bird_Red
	};

    private EnemyTheme[] dragonOrder = {
        EnemyTheme.Random,
        EnemyTheme.Minion_First,
        EnemyTheme.Minion_Second,
        EnemyTheme.Minion_Third,
        EnemyTheme.MiniBoss,
        EnemyTheme.Boss
    };

    private Animals[] animalsOrder =
    {
        Animals.Bg_Creature_7,
        Animals.Bg_Creature_2,
        Animals.Bg_Creature_8,
        Animals.Bg_Creature_1,
        Animals.Bg_Creature_5,
        Animals.Bg_Creature_6,
        Animals.Bg_Creature_3,
        Animals.Bg_Creature_4
    };

    public enum TabType {
		NONE,
		CHARACTER,
		BABY_BIRD,
		DRAGON,
		ANIMALS
	}

    /// <summary>
    /// Maps a tab to its localized label; NONE has no case and yields an empty string.
    /// </summary>
    public static string GetName(TabType tabType) {
		switch(tabType) {
			case TabType.CHARACTER: return TextStrings.Get(rowIds.ID_CHARACTER);
			case TabType.BABY_BIRD: return TextStrings.Get(rowIds.ID_BUBBLE_BIRD);
            case TabType.DRAGON: return TextStrings.Get(rowIds.ID_DRAGON);
            case TabType.ANIMALS: return TextStrings.Get(rowIds.ID_SPY);
        }
        return string.Empty;
	}

    // MARK: Public
	public void Next() {
		index++;
		Show();
	}

	/// <summary>
	/// Prev at position 0 of the character tab makes index -1, which Show turns into (-1 + 7) % 7 =
	/// 6, the last entry.
	/// </summary>
	public void Prev() {
		index--;
		Show();
	}

    // MARK: Private
	private void Show() {
		// All three overlays start hidden so each Set only has to turn on the one its state calls
		// for.
		lockObj.SetActive(false);
        selectedObj.SetActive(false);
        selectObj.SetActive(false);

        if (selectedTab == TabType.CHARACTER) {
			// Adding the length before the modulo keeps the result non-negative for index -1; it
			// also rescales an index left over from a longer list, e.g. 7 carried to the dragon
			// tab gives (7 + 6) % 6 = 1.
			index = (index + characterOrder.Length) % characterOrder.Length;
			Set(characterOrder[index]);
		} else if (selectedTab == TabType.BABY_BIRD) {
			index = (index + babyBirdOrder.Length) % babyBirdOrder.Length;
			Set(babyBirdOrder[index]);
		} else if (selectedTab == TabType.DRAGON) {
			index = (index + dragonOrder.Length) % dragonOrder.Length;
            Set(dragonOrder[index]);
        } else if (selectedTab == TabType.ANIMALS) {
            index = (index + animalsOrder.Length) % animalsOrder.Length;
            Set(animalsOrder[index]);
        }
    }

    /// <summary>
    /// Unlocked characters get the select overlay and a preview; locked ones hide all previews and
    /// show the locked sprite and level label. This overload never turns on selectedObj.
    /// </summary>
    private void Set(CharacterTheme myTheme) {
		nameText.Set (myTheme.GetName ());
        if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myTheme)) {
            lockedImg.gameObject.SetActive(false);
            selectObj.SetActive(true);
            WelrinorSingletonSafe<CharactersUI>.Instance.Show(myTheme, false);
        } else {
            WelrinorSingletonSafe<CharactersUI>.Instance.CloseAll();
            lockObj.SetActive(true);
            lockedImg.sprite = GetSprite(myTheme);
            lockedImg.gameObject.SetActive(true);
            // The plain level label stays as a fallback when UnlockManager has no map entry for
            // this theme; otherwise it is replaced by the label plus the required level.
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if(WelrinorSingleton<UnlockManager>.HasInstance && WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap != null && WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap.ContainsKey(myTheme))
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap[myTheme]);
        }
	}

	/// <summary>
	/// Any theme outside the six listed, such as Random, logs an error and falls through to the fox
	/// sprite.
	/// </summary>
	private Sprite GetSprite(CharacterTheme me) {
        switch(me) {
			case CharacterTheme.PlrCharacter_4: return characterLockedIcon.bear;
			case CharacterTheme.PlrCharacter_1: return characterLockedIcon.fox;
			case CharacterTheme.PlrCharacter_5: return characterLockedIcon.cat;
			case CharacterTheme.PlrCharacter_3: return characterLockedIcon.rabbit;
			case CharacterTheme.PlrCharacter_6: return characterLockedIcon.raccoon;
			case CharacterTheme.PlrCharacter_2: return characterLockedIcon.squirrel;
			default: WelrinorLog.Error("TabManager: Unlock Character: " + me); break;
		}
		return characterLockedIcon.fox;
	}

	/// <summary>
	/// Birds have no select step: they show the lock overlay only when locked and are previewed
	/// either way.
	/// </summary>
	private void Set(RescueBirdTheme myTheme) {
		nameText.Set (myTheme.GetName ());
        if(!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myTheme)) {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (WelrinorSingleton<UnlockManager>.HasInstance && WelrinorSingleton<UnlockManager>.Instance.babyBirdThemeUnlockMap != null && WelrinorSingleton<UnlockManager>.Instance.babyBirdThemeUnlockMap.ContainsKey(myTheme))
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + WelrinorSingleton<UnlockManager>.Instance.babyBirdThemeUnlockMap[myTheme]);
        }
        WelrinorSingletonSafe<CharactersUI>.Instance.Show(myTheme);
    }

    /// <summary>
    /// Dragons have three states: locked; already the active choice, equal to
    /// BubbleThemeManager.dragTheme, which shows selectedObj; or unlocked and choosable, which
    /// shows selectObj.
    /// </summary>
    private void Set(EnemyTheme myTheme) {
        nameText.Set(myTheme.GetName());
        if (!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myTheme)) {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (WelrinorSingleton<UnlockManager>.HasInstance && WelrinorSingleton<UnlockManager>.Instance.dragonThemeUnlockMap != null && WelrinorSingleton<UnlockManager>.Instance.dragonThemeUnlockMap.ContainsKey(myTheme))
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + WelrinorSingleton<UnlockManager>.Instance.dragonThemeUnlockMap[myTheme]);
        } else if (myTheme == WelrinorSingleton<BubbleThemeManager>.Instance.dragTheme) {
            selectedObj.SetActive(true);
        } else {
            selectObj.SetActive(true);
        }
        WelrinorSingletonSafe<CharactersUI>.Instance.Show(myTheme);
    }
    /// <summary>
    /// Same lock handling as the bird tab, using the animal unlock map and no select overlay.
    /// </summary>
    private void Set(Animals myTheme) {
        nameText.Set(myTheme.GetName());
        if (!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myTheme)) {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (WelrinorSingleton<UnlockManager>.HasInstance && WelrinorSingleton<UnlockManager>.Instance.animalUnlockMap != null && WelrinorSingleton<UnlockManager>.Instance.animalUnlockMap.ContainsKey(myTheme))
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + WelrinorSingleton<UnlockManager>.Instance.animalUnlockMap[myTheme]);
        }
        WelrinorSingletonSafe<CharactersUI>.Instance.Show(myTheme);
    }

    /// <summary>
    /// Uses the index Show last wrapped, so it applies the entry on screen. Only the character and
    /// dragon tabs can be selected; others log an error. Show runs afterward so a dragon can move
    /// from selectObj to selectedObj.
    /// </summary>
    public void SelectClicked() {
        if (selectedTab == TabType.CHARACTER) WelrinorSingleton<BubbleThemeManager>.Instance.SetTheme(characterOrder[index]);
        else if (selectedTab == TabType.DRAGON) WelrinorSingleton<BubbleThemeManager>.Instance.SetTheme(dragonOrder[index]);
        else WelrinorLog.Error("Unknown tab: " + selectedTab + " pressing select button");
        Show();
    }

    /// <summary>
    /// Hides every preview CharactersUI shows, leaving index and selectedTab as they are.
    /// </summary>
    public void Close() {
        WelrinorSingletonSafe<CharactersUI>.Instance.CloseAll();
    }

}
