/*
 * Runs a theme browser panel with character, baby bird, dragon and animal tabs. Show and ShowTheme
 * clear the item view, switch tabs and open the plane. TabClicked resets index to 0 and syncs the
 * tab buttons, while Next and Prev step the index; ShowItem wraps it into the current tab's order
 * and passes the entry to the matching Set overload. Each Set shows the name and, when the item is
 * locked, the level that unlocks it; characters also get a Spine preview or locked art with a
 * progress fill. SelectClicked applies the shown character or dragon through BubbleThemeManager.
 */
using Welrinor;
using Spine.Unity;
using System.Collections.Generic;
using rowIds = Google2u.Localization.rowIds;

public class ThemeUI : WelrinorSingletonSafe<ThemeUI>
{
    public PlaneTweener themePlane;
    public WelrinorText titleTxt;
    public UnityEngine.UI.Image lockedImg;
    public WelrinorText nameText;
    public WelrinorText lockDesc;

    public UnityEngine.GameObject lockObj;
    public UnityEngine.GameObject selectObj;
    public UnityEngine.GameObject selectedObj;

    public CharacterLockedIcons characterLockedIcon;
    public CharacterLockedIcons characterUnlockedIcon;

    /// <summary>
    /// This is a list rather than an array because Show may insert Random at its front, which
    /// shifts every other position by one.
    /// </summary>
    private List<CharacterTheme> characterOrder = new List<CharacterTheme>() { CharacterTheme.PlrCharacter_1, CharacterTheme.PlrCharacter_2, CharacterTheme.PlrCharacter_3, CharacterTheme.PlrCharacter_4 };
    /// <summary>
    /// Each order array fixes the sequence that Next and Prev step through for its tab.
    /// </summary>
    private RescueBirdTheme[] babyBirdOrder = new RescueBirdTheme[]{ RescueBirdTheme.FlyAway_Bird_Pink, RescueBirdTheme.Attacking_Bird_First,
        RescueBirdTheme.FlyAway_Bird_Blue, RescueBirdTheme.FlyAway_Bird_Green, RescueBirdTheme.FlyAway_Bird_Yellow,
        RescueBirdTheme.Attacking_Bird_Second, RescueBirdTheme.FlyAway_Bird_Purple, RescueBirdTheme.FlyAway_Bird_Red};
    private EnemyTheme[] dragonOrder = new EnemyTheme[] { EnemyTheme.Random, EnemyTheme.Minion_First, EnemyTheme.Minion_Second, EnemyTheme.Minion_Third,
        EnemyTheme.MiniBoss, EnemyTheme.Boss};
    private Animals[] animalsOrder = new Animals[] { Animals.Bg_Creature_7, Animals.Bg_Creature_2, Animals.Bg_Creature_8, Animals.Bg_Creature_1, Animals.Bg_Creature_5, Animals.Bg_Creature_6,
                                                        Animals.Bg_Creature_3, Animals.Bg_Creature_4};

    public TabType selectedTab;
    /// <summary>
    /// Position in the current tab's order. Next and Prev may push it one step out of range, and
    /// ShowItem wraps it back.
    /// </summary>
    private int index;
    /// <summary>
    /// Filled on the first TabClicked, including inactive children, and reused after that.
    /// </summary>
    private TabButton[] tabButtons;
    /// <summary>
    /// The last fill value written to unlockImgMat.
    /// </summary>
    private float unlockFloatValue;
    public UnityEngine.UI.Image unlockImg;
    [UnityEngine.SerializeField] private UnityEngine.Material unlockImgMat;
    [UnityEngine.SerializeField] private UnityEngine.GameObject shadow;

    /// <summary>
    /// Maps the 0–1 share of levels progressed toward the next character unlock to the value
    /// written to _Fill.
    /// </summary>
    [UnityEngine.SerializeField] private UnityEngine.AnimationCurve unlockFillCurve;

    [UnityEngine.SerializeField]
    private WelrinorPivot welrinorPivot;

    [UnityEngine.SerializeField] private SkeletonGraphic skeletonGraphicsAnim;
    [UnityEngine.SerializeField] private RandomCharacterThemeDisplay randomChar;

    public enum TabType
    {
        NONE,
        CHARACTER,
        BABY_BIRD,
        DRAGON,
        ANIMALS
    }

    /// <summary>
    /// Hides the theme plane until Show is called; the pivot comes from the serialized WelrinorPivot so
    /// the panel anchors where the scene expects.
    /// </summary>
    private void Awake()
    {
        base.Awake();

        GetComponent<UnityEngine.RectTransform>().pivot = welrinorPivot.ToVector2();
        themePlane.gameObject.SetActive(false);
    }

    public void Show()
    {
        // Random joins the character list only once PlrCharacter_2 is unlocked. The Contains check
        // stops repeated Show calls from inserting it again.
        if (!characterOrder.Contains(CharacterTheme.Random) && WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_2))
        {
            characterOrder.Insert(0, CharacterTheme.Random);
        }
        ShowTheme(TabType.CHARACTER);
    }

    public void ShowTheme(TabType tabType)
    {
        ShowItemClose();
        // Unity's overloaded comparison treats a destroyed component as null, so the tab is not
        // rebuilt in that case.
        if (this != null)
        {
            TabClicked(tabType);
        }
        themePlane.Show();
    }

    public void Close()
    {
        skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
        themePlane.Close();
    }

    public void TabClicked(TabType newType)
    {
        titleTxt.Set(GetName(newType));
        selectedTab = newType;
        // The index resets on every tab change, so each tab opens on its first entry.
        index = 0;
        ShowItem();

        if (tabButtons == null)
            tabButtons = GetComponentsInChildren<TabButton>(true);

        foreach (var tab in tabButtons)
        {
            if (tab != null)
            {
                tab.gameObject.SetActive(true);
                tab.TabValueChanged(newType);
            }
        }
    }

    /// <summary>
    /// NONE, and any value without a case, gives an empty title.
    /// </summary>
    public static string GetName(TabType tabType)
    {
        switch (tabType)
        {
            case TabType.CHARACTER:
                return TextStrings.Get(rowIds.ID_CHARACTER);
            case TabType.BABY_BIRD:
                return TextStrings.Get(rowIds.ID_BUBBLE_BIRD);
            case TabType.DRAGON:
                return TextStrings.Get(rowIds.ID_DRAGON);
            case TabType.ANIMALS:
                return TextStrings.Get(rowIds.ID_SPY);
            default:
                return string.Empty;
        }
    }

    public void Next()
    {
        index += 1;
        ShowItem();
    }

    public void Prev()
    {
        index -= 1;
        ShowItem();
    }

    /// <summary>
    /// Resets every item widget, so each Set starts from a blank view and turns on only what it
    /// needs.
    /// </summary>
    private void ShowItemClose()
    {
        skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
        randomChar.gameObject.SetActive(false);
        lockObj.SetActive(false);
        selectedObj.SetActive(false);
        selectObj.SetActive(false);
        lockedImg.gameObject.SetActive(false);
        nameText.Set(string.Empty);
    }

    private void ShowItem()
    {
        // The button sound plays on every item change, including tab switches and the redraw after
        // a dragon is selected.
        WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(WelrinorSingletonSafe<BaseManager>.Instance.sfxUI.button, 0.3f);

        ShowItemClose();

        if (selectedTab == TabType.CHARACTER)
        {
            // Adding the length before the modulo wraps both ends. With five characters, −1
            // becomes (−1 + 5) % 5 = 4, and 5 becomes 10 % 5 = 0.
            index = (index + characterOrder.Count) % characterOrder.Count;
            Set(characterOrder[index]);
        }
        else if (selectedTab == TabType.BABY_BIRD)
        {
            index = (index + babyBirdOrder.Length) % babyBirdOrder.Length;
            Set(babyBirdOrder[index]);
        }
        else if (selectedTab == TabType.DRAGON)
        {
            index = (index + dragonOrder.Length) % dragonOrder.Length;
            Set(dragonOrder[index]);
        }
        else if (selectedTab == TabType.ANIMALS)
        {
            index = (index + animalsOrder.Length) % animalsOrder.Length;
            Set(animalsOrder[index]);
        }
    }

    /// <summary>
    /// Shows one character. When it is unlocked, this hides the lock art and shadow, previews
    /// Random through randomChar or any other character as a Spine skeleton, and shows Selected or
    /// Select by comparing it with the current character theme. When it is locked, this shows the
    /// locked and unlocked sprites, the shadow and the unlock level, then fills the progress toward
    /// that level.
    /// </summary>
    private void Set(CharacterTheme myTheme)
    {
        nameText.Set(myTheme.GetName());

        if (UnlockManager.Instance.IsUnlocked(myTheme))
        {
            lockedImg.gameObject.SetActive(false);
            selectObj.SetActive(true);
            shadow.SetActive(false);

            if (myTheme == CharacterTheme.Random)
            {
                randomChar.Refresh();
            }
            else
            {
                SetUnlockedCharacter(myTheme, true);
            }

            selectedObj.SetActive(myTheme == BubbleThemeManager.Instance.charTheme);
            selectObj.SetActive(myTheme != BubbleThemeManager.Instance.charTheme);
        }
        else
        {
            lockObj.SetActive(true);
            lockedImg.sprite = GetSprite(myTheme, true);
            unlockImg.sprite = GetSprite(myTheme, false);

            lockedImg.gameObject.SetActive(true);
            shadow.SetActive(true);

            // The plain level label stays when the theme has no entry in the unlock map.
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (UnlockManager.HasInstance && UnlockManager.Instance.characterThemeUnlockMap != null &&
                UnlockManager.Instance.characterThemeUnlockMap.ContainsKey(myTheme))
            {
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.characterThemeUnlockMap[myTheme]);
            }
            else
            {
                // Without an unlock level there is no progress to fill.
                return;
            }

            // Progress counts from the previous character's unlock level. With a previous level of
            // 10, this character at 20 and level 15 reached, (15 − 10) / (20 − 10) = 0.5 goes
            // through the curve.
            int prevCharLevel = GetPrevCharacterLevel(myTheme);
            int unlockLevel = UnlockManager.Instance.characterThemeUnlockMap[myTheme];

            float levelValue = UnlockManager.Instance.MaxLevelUnlocked - prevCharLevel;
            float maxLevelValue = unlockLevel - prevCharLevel;

            unlockFloatValue = unlockFillCurve.Evaluate(levelValue / maxLevelValue);
            unlockImgMat.SetFloat("_Fill", unlockFloatValue);
        }
    }

    /// <summary>
    /// Returns the highest unlock level among all characters that is below curChar's, or 0 when
    /// there is none. For example, levels 0, 10, 20 and 35 with curChar at 20 give 10. curChar must
    /// be in the map; Set checks this before calling.
    /// </summary>
    private int GetPrevCharacterLevel(CharacterTheme curChar)
    {
        int currLevel = UnlockManager.Instance.characterThemeUnlockMap[curChar];
        int prevLevel = 0;

        foreach (var level in UnlockManager.Instance.characterThemeUnlockMap.Values)
        {
            if (level >= prevLevel && level < currLevel)
            {
                prevLevel = level;
            }
        }
        return prevLevel;
    }

    /// <summary>
    /// Holds one sprite per player character. characterLockedIcon and characterUnlockedIcon are two
    /// instances, one for locked art and one for unlocked art.
    /// </summary>
    [System.Serializable]
    public class CharacterLockedIcons
    {
        public UnityEngine.Sprite plrCharacter_1;
        public UnityEngine.Sprite plrCharacter_2;
        public UnityEngine.Sprite plrCharacter_3;
        public UnityEngine.Sprite plrCharacter_4;
        public UnityEngine.Sprite plrCharacter_5;
        public UnityEngine.Sprite plrCharacter_6;
        public UnityEngine.Sprite plrCharacter_7;
    }

    private UnityEngine.Sprite GetSprite(CharacterTheme me, bool locked = true)
    {
        switch (me)
        {
            case CharacterTheme.PlrCharacter_1:
                return locked ? characterLockedIcon.plrCharacter_1 : characterUnlockedIcon.plrCharacter_1;
            case CharacterTheme.PlrCharacter_2:
                return locked ? characterLockedIcon.plrCharacter_2 : characterUnlockedIcon.plrCharacter_2;
            case CharacterTheme.PlrCharacter_3:
                return locked ? characterLockedIcon.plrCharacter_3 : characterUnlockedIcon.plrCharacter_3;
            case CharacterTheme.PlrCharacter_4:
                return locked ? characterLockedIcon.plrCharacter_4 : characterUnlockedIcon.plrCharacter_4;
            case CharacterTheme.PlrCharacter_5:
                return locked ? characterLockedIcon.plrCharacter_5 : characterUnlockedIcon.plrCharacter_5;
            case CharacterTheme.PlrCharacter_6:
                return locked ? characterLockedIcon.plrCharacter_6 : characterUnlockedIcon.plrCharacter_6;
            case CharacterTheme.PlrCharacter_7:
                return locked ? characterLockedIcon.plrCharacter_7 : characterUnlockedIcon.plrCharacter_7;
            // A theme without a sprite slot, such as Random, logs an error and falls back to the
            // first locked sprite.
            default:
                WelrinorLog.Error("TabManager: Unlock Character: " + me);
                return characterLockedIcon.plrCharacter_1;
        }
    }

    /// <summary>
    /// Baby birds, like animals, get only a name and a lock level here. CharactersUI shows the bird
    /// whether it is locked or not, and no select button is turned on.
    /// </summary>
    private void Set(RescueBirdTheme myTheme)
    {
        nameText.Set(myTheme.GetName());

        if (!UnlockManager.Instance.IsUnlocked(myTheme))
        {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (UnlockManager.HasInstance && UnlockManager.Instance.babyBirdThemeUnlockMap != null &&
                UnlockManager.Instance.babyBirdThemeUnlockMap.ContainsKey(myTheme))
            {
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.babyBirdThemeUnlockMap[myTheme]);
            }
        }
        CharactersUI.Instance.Show(myTheme);
    }

    private void Set(EnemyTheme myTheme)
    {
        nameText.Set(myTheme.GetName());

        if (!UnlockManager.Instance.IsUnlocked(myTheme))
        {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (UnlockManager.HasInstance && UnlockManager.Instance.dragonThemeUnlockMap != null &&
                UnlockManager.Instance.dragonThemeUnlockMap.ContainsKey(myTheme))
            {
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.dragonThemeUnlockMap[myTheme]);
            }
        }
        else
        {
            // An unlocked dragon shows Selected when it is the current dragon theme, and Select
            // otherwise.
            if (myTheme == BubbleThemeManager.Instance.dragTheme)
            {
                selectedObj.SetActive(true);
            }
            else
            {
                selectObj.SetActive(true);
            }
        }
        CharactersUI.Instance.Show(myTheme);
    }

    private void Set(Animals myTheme)
    {
        nameText.Set(myTheme.GetName());

        if (!UnlockManager.Instance.IsUnlocked(myTheme))
        {
            lockObj.SetActive(true);
            lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
            if (UnlockManager.HasInstance && UnlockManager.Instance.animalUnlockMap != null &&
                UnlockManager.Instance.animalUnlockMap.ContainsKey(myTheme))
            {
                lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.animalUnlockMap[myTheme]);
            }
        }
        CharactersUI.Instance.Show(myTheme);
    }

    /// <summary>
    /// Selecting a character sends Google and Firebase analytics, applies the theme and flips the
    /// buttons directly. Selecting a dragon sends Google analytics, applies the theme and redraws
    /// through ShowItem. Any other tab only logs an error.
    /// </summary>
    public void SelectClicked()
    {
        if (selectedTab == TabType.CHARACTER)
        {
            WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "ThemeCharacterSelected", characterOrder[index].ToString());
            WelrinorFirebaseAnalytics.ThemeCharacterSelected(characterOrder[index]);
            BubbleThemeManager.Instance.SetTheme(characterOrder[index]);
            selectedObj.SetActive(true);
            selectObj.SetActive(false);
        }
        else if (selectedTab == TabType.DRAGON)
        {
            WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "ThemeDragonSelected", dragonOrder[index].ToString());
            BubbleThemeManager.Instance.SetTheme(dragonOrder[index]);
            // The redraw shows Selected in place of Select for the dragon just applied.
            ShowItem();
        }
        else
        {
            WelrinorLog.Error("Unknown tab: " + selectedTab + " pressing select button");
        }
    }

    /// <summary>
    /// Hides the preview's parent, swaps in the character's skeleton data and rebuilds the skeleton
    /// with Initialize(true) so the new data takes effect. It then loops Idle on track 0 and shows
    /// the parent, either with a TweenMe effect or by plain activation.
    /// </summary>
    public void SetUnlockedCharacter(CharacterTheme characterTheme, bool showTweenEffect)
    {
        skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);

        skeletonGraphicsAnim.skeletonDataAsset = SpineLoader.Instance.GetSkeletonData(characterTheme);
        skeletonGraphicsAnim.Initialize(true);
        skeletonGraphicsAnim.AnimationState.SetAnimation(0, "Idle", true);

        if (showTweenEffect)
        {
            skeletonGraphicsAnim.transform.parent.gameObject.GetComponent<TweenMe>().Show();
        }
        else
        {
            skeletonGraphicsAnim.transform.parent.gameObject.SetActive(true);
        }
    }
}
