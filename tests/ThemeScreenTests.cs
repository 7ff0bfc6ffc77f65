/*
 * Tests the whole theme screen built by ThemeScene.Screen: a ThemeUI with its tweened plane,
 * texts, lock and select markers, a SkeletonGraphic preview and four tab buttons, over the shared
 * previews and the unlock data for a chosen level. Opening, paging, tab clicks and selection are
 * driven through the screen's public methods. Their effects are read from its texts, markers and
 * preview skeleton, from the click sounds still playing, and from the hits recorded by the Google
 * Analytics and Firebase clients. The chosen character and dragon are checked again after a
 * simulated restart.
 */
using System.Linq;
using Firebase.Analytics;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using static ThemeScene;

/// <summary>
/// The theme screen: opened from the map's button, paged through its tabs, a character or dragon chosen.
/// </summary>
public class ThemeScreenTests : GameTest
{
	/// <summary>
	/// Searches inactive children too, because locked and non-character entries can leave the
	/// preview hidden.
	/// </summary>
	static SkeletonGraphic Preview(ThemeUI ui)
	{
		return ui.GetComponentInChildren<SkeletonGraphic>(true);
	}

	/// <summary>
	/// Counts click sounds still playing: sources using the click clip made in Game, at volume 0.3.
	/// That clip is 22050 samples at 44100 Hz, half a second long, so after a second of running the
	/// count is zero.
	/// </summary>
	static int Clicks()
	{
		return Object.FindObjectsOfType<AudioSource>().Count(s => s.clip.name == "click" && s.volume == 0.3f && s.isPlaying);
	}

	[Fact]
	public void ThemeButtonClickClearsThePlayDialogRecordsTheHitsAndOpensTheScreen()
	{
		ThemeUI ui = Screen(1);
		Assert.False(ui.themePlane.gameObject.activeSelf);
		LevelSelectController.needShowPlayDialog = true;

		// A single click clears the flag for the map's play dialog, sends one hit to each
		// analytics client, and opens the plane on the Character tab.
		Player.PointerClick(Make<ThemeButton>().gameObject);

		Assert.False(LevelSelectController.needShowPlayDialog);
		Assert.Equal(new[] { "Button", "MapButtonClicked", "MapTheme" }, WelrinorGoogleAnalytics.Client.EventHits.Single().Take(3));
		var hit = FirebaseAnalytics.Events.Single();
		Assert.Equal("view_item", hit.Key);
		Assert.Equal("Theme", hit.Value["item_name"]);
		Assert.Equal("MapButton", hit.Value["item_category"]);
		Assert.True(ui.themePlane.gameObject.activeSelf);
		Assert.Equal("Character", ui.titleTxt.Get());
	}

	[Fact]
	public void ShowOpensOnCharactersWithRandomFirstOnceUnlockedTabsSwitchAndPagesWrap()
	{
		// At level 1 Random is not offered yet, so Show opens on character 1 and plays one click.
		ThemeUI ui = Screen(1);
		ui.Show();
		Assert.Equal("Character", ui.titleTxt.Get());
		Assert.Equal("Character 1", ui.nameText.Get());
		Assert.Equal(1, Clicks());

		// Character 2 unlocks at 45: Random comes first, once however often the screen opens.
		LevelPlayerPrefs.SetUnlock(45);
		// Two more Shows still leave a single Random entry. Clicks add up as 1 + 2 Shows + 1 Prev
		// + 2 Nexts = 6, none of them half a second old yet.
		ui.Show();
		ui.Show();
		Assert.Equal("Random", ui.nameText.Get());
		Assert.True(ui.GetComponentInChildren<RandomCharacterThemeDisplay>().gameObject.activeSelf);
		// Going back from Random wraps to the last character in the list.
		ui.Prev();
		Assert.Equal("Character 4", ui.nameText.Get());
		ui.Next();
		ui.Next();
		Assert.Equal("Character 1", ui.nameText.Get());
		Assert.Equal(6, Clicks());

		// The tab click is the seventh sound. The DRAGON button, the current tab, is the one that
		// is not interactable.
		ui.TabClicked(ThemeUI.TabType.DRAGON);
		Assert.Equal("Dragon", ui.titleTxt.Get());
		Assert.Equal("Random", ui.nameText.Get());
		Assert.Equal(7, Clicks());
		TabButton[] tabs = ui.GetComponentsInChildren<TabButton>();
		Assert.Equal(new[] { true, true, false, true }, tabs.Select(t => t.IsInteractable));
		ui.Prev();
		Assert.Equal("Boss", ui.nameText.Get());
		Assert.Equal("Level 100", ui.lockDesc.Get());

		// After one second every half-second click has finished, so the tab button fired next is
		// counted from zero.
		Player.RunFor(1f);
		Assert.Equal(0, Clicks());
		tabs[1].FireClick();
		Assert.Equal("Bubble Bird", ui.titleTxt.Get());
		Assert.Equal("Pink Birds", ui.nameText.Get());

		ui.Close();
		Player.RunFor(0.5f);
		Assert.False(ui.themePlane.gameObject.activeSelf);
	}

	[Fact]
	public void EntriesShowTheirNameLockLevelFillOrPreview()
	{
		ThemeUI ui = Screen(100);
		Sprite silhouette = new Sprite(), coloured = new Sprite();
		ui.characterLockedIcon.plrCharacter_3 = silhouette;
		ui.characterUnlockedIcon.plrCharacter_3 = coloured;
		var fill = new Material();
		Languages.SetField(ui, "unlockImgMat", fill);
		// At level 100 Random comes first, so one Next reaches character 1. It is the stored
		// choice, so the selected marker shows, and its Spine asset from Game plays Idle.
		ui.Show();
		ui.Next();
		Assert.Equal("Character 1", ui.nameText.Get());
		Assert.True(ui.selectedObj.activeSelf);
		Assert.False(ui.selectObj.activeSelf);
		Assert.False(ui.lockObj.activeSelf);
		Assert.Same(Resources.Load<SkeletonDataAsset>("Spine/Players/PlrCharacter_1"), Preview(ui).skeletonDataAsset);
		Assert.Equal("Idle", Preview(ui).AnimationState.GetCurrent(0).Animation.Name);
		Assert.True(Preview(ui).gameObject.activeInHierarchy);

		ui.Next();
		Assert.True(ui.selectObj.activeSelf);
		Assert.False(ui.selectedObj.activeSelf);

		// Character 3 unlocks at 200, after character 2 at 45: level 100 is (100 - 45) / (200 - 45) of the way.
		ui.Next();
		Assert.True(ui.lockObj.activeSelf);
		Assert.Equal("Level 200", ui.lockDesc.Get());
		Assert.True(ui.lockedImg.gameObject.activeSelf);
		Assert.Same(silhouette, ui.lockedImg.sprite);
		Assert.Same(coloured, ui.unlockImg.sprite);
		// 55 / 155 is about 0.355, compared to four decimal places.
		Assert.Equal(55f / 155f, fill.GetFloat("_Fill"), 4);
		// Removing character 3 from the unlock map leaves its level unknown. Leaving and returning
		// shows the bare word Level and hides the preview.
		UnlockManager.Instance.characterThemeUnlockMap.Remove(CharacterTheme.PlrCharacter_3);
		ui.Next();
		ui.Prev();
		Assert.Equal("Level", ui.lockDesc.Get());
		Assert.False(Preview(ui).gameObject.activeInHierarchy);

		CharactersUI previews = CharactersUI.Instance;
		ui.TabClicked(ThemeUI.TabType.BABY_BIRD);
		Assert.False(ui.lockObj.activeSelf);
		Assert.True(previews.myBabyBirds[0].gameObject.activeSelf);
		// Three steps back from the pink birds reach the fighter birds, which show the second bird
		// preview instead of the first.
		ui.Prev();
		ui.Prev();
		ui.Prev();
		Assert.Equal("Fighter Birds", ui.nameText.Get());
		Assert.Equal("Level 9998", ui.lockDesc.Get());
		Assert.True(previews.myBabyBirds[1].gameObject.activeSelf);
		Assert.False(previews.myBabyBirds[0].gameObject.activeSelf);

		ui.TabClicked(ThemeUI.TabType.DRAGON);
		ui.Next();
		Assert.Equal("First Minion", ui.nameText.Get());
		Assert.True(ui.selectObj.activeSelf);
		Assert.True(previews.myDragons[1].gameObject.activeSelf);
		// Three more steps reach the mini boss. It has no unlock level and no preview child, so
		// the lock text is bare and an error is logged.
		ui.Next();
		ui.Next();
		ui.Next();
		Assert.Equal("Mini Boss", ui.nameText.Get());
		Assert.Equal("Level", ui.lockDesc.Get());
		Assert.Contains("Error: No char found: MiniBoss", logs);

		ui.TabClicked(ThemeUI.TabType.ANIMALS);
		Assert.False(ui.lockObj.activeSelf);
		Assert.True(previews.myAnimals[0].gameObject.activeSelf);
		ui.Next();
		Assert.Equal("Sketch Bird Friend", ui.nameText.Get());
	}

	[Fact]
	public void SelectKeepsTheCharacterOrDragonForTheNextStartAndTheIconFollows()
	{
		ThemeUI ui = Screen(100);
		Sprite first = new Sprite(), second = new Sprite();
		// The icon widget shows first before anything is chosen and follows to second once
		// character 2 is selected.
		SpriteLoader.Instance.characterIcons = new[] { null, first, second };
		Image icon = Make<CharacterThemeIcon>().GetComponent<Image>();
		Assert.Same(first, icon.sprite);
		ui.Show();
		// At level 100 the list starts on Random, so two Nexts reach character 2.
		ui.Next();
		ui.Next();

		ui.SelectClicked();
		Assert.Equal(CharacterTheme.PlrCharacter_2, WelrinorSingleton<BubbleThemeManager>.Instance.charTheme);
		Assert.True(ui.selectedObj.activeSelf);
		Assert.False(ui.selectObj.activeSelf);
		Assert.Equal(new[] { "Button", "ThemeCharacterSelected", "PlrCharacter_2" }, WelrinorGoogleAnalytics.Client.EventHits.Last().Take(3));
		Assert.Equal("character", FirebaseAnalytics.Events.Last().Key);
		Assert.Equal("PlrCharacter_2", FirebaseAnalytics.Events.Last().Value["name"]);
		Assert.Same(second, icon.sprite);

		ui.TabClicked(ThemeUI.TabType.DRAGON);
		ui.Next();
		ui.SelectClicked();
		Assert.Equal(EnemyTheme.Minion_First, WelrinorSingleton<BubbleThemeManager>.Instance.dragTheme);
		Assert.Equal(new[] { "Button", "ThemeDragonSelected", "Minion_First" }, WelrinorGoogleAnalytics.Client.EventHits.Last().Take(3));
		Assert.True(ui.selectedObj.activeSelf);
		Assert.False(ui.selectObj.activeSelf);

		// Select on the bird tab changes no theme and only logs an error.
		ui.TabClicked(ThemeUI.TabType.BABY_BIRD);
		ui.SelectClicked();
		Assert.Contains("Error: Unknown tab: BABY_BIRD pressing select button", logs);

		// Reset and Initialize reload the theme manager from storage, and both choices survive.
		Player.Reset(Application.persistentDataPath);
		WelrinorSingleton<BubbleThemeManager>.Instance.Initialize();
		Assert.Equal(CharacterTheme.PlrCharacter_2, WelrinorSingleton<BubbleThemeManager>.Instance.CharTheme);
		Assert.Equal(EnemyTheme.Minion_First, WelrinorSingleton<BubbleThemeManager>.Instance.dragTheme);
	}
}
