/*
 * Tests the theme preview widgets: the preview set held by CharactersUI, the older TabManager that
 * pages through theme lists and selects one, TabVisibilityItem, the single display items for
 * characters, dragons and birds, the image blinker, the BubbleThemeUI shell and the random
 * fly-bird pick. Most tests first set the unlocked level with Game and build the previews with
 * Previews. The tab manager is never handed the previews, yet it changes which ones are active, so
 * the preview set has to exist before it is paged. Shown reads which preview children are active,
 * and most assertions check a widget's choice through it.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using static ThemeScene;

/// <summary>
/// The previews of characters, dragons, birds and animals, the older tab manager, and the small theme widgets.
/// </summary>
public class ThemePreviewTests : GameTest
{
	/// <summary>
	/// Returns the names of the preview root's direct children whose own active flag is set, in
	/// child order. It checks activeSelf, so the result does not depend on whether the root itself
	/// is active. An empty array means every preview is hidden.
	/// </summary>
	static string[] Shown(CharactersUI previews)
	{
		return previews.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	[Fact]
	public void TabManagerPagesSelectsAndClosesOverItsOwnLists()
	{
		// At level 45 character 2 is unlocked and character 3 is still locked, and the paging
		// below depends on both.
		Game(45);
		CharactersUI previews = Previews();
		TabManager tabs = Make<TabManager>();
		tabs.nameText = Text(tabs);
		tabs.lockDesc = Text(tabs);
		tabs.lockedImg = Child<Image>(tabs);
		tabs.lockObj = Empty(tabs, "Lock");
		tabs.selectObj = Empty(tabs, "Select");
		tabs.selectedObj = Empty(tabs, "Selected");
		// A fresh sprite goes in the raccoon slot of the locked icons, so the locked page can be
		// recognised by reference.
		tabs.characterLockedIcon.raccoon = new Sprite();
		tabs.selectedTab = TabManager.TabType.CHARACTER;

		// From its starting page, Next lands on character 1. Its name shows, it can be selected,
		// and only its preview is active.
		tabs.Next();
		Assert.Equal("Character 1", tabs.nameText.Get());
		Assert.True(tabs.selectObj.activeSelf);
		Assert.Equal(new[] { "PlrCharacter_1" }, Shown(previews));
		// Going back to Random shows character 1's preview together with the random character
		// display.
		tabs.Prev();
		Assert.Equal("Random", tabs.nameText.Get());
		Assert.Equal(new[] { "PlrCharacter_1", "Random character" }, Shown(previews));
		// The entry before Random is locked. The lock object and lock description appear, the
		// locked image takes the raccoon sprite, and every preview is hidden.
		tabs.Prev();
		Assert.Equal("Level 99961", tabs.lockDesc.Get());
		Assert.True(tabs.lockObj.activeSelf);
		Assert.Same(tabs.characterLockedIcon.raccoon, tabs.lockedImg.sprite);
		Assert.Empty(Shown(previews));
		// One more step back reaches character 2, which level 45 unlocks. Selecting it writes it
		// to the theme manager, and the name stays on it.
		tabs.Prev();
		tabs.SelectClicked();
		Assert.Equal(CharacterTheme.PlrCharacter_2, WelrinorSingleton<BubbleThemeManager>.Instance.charTheme);
		Assert.Equal("Character 2", tabs.nameText.Get());

		// Setting the tab field directly, with no tab click, is enough to switch paging to the
		// dragon list. The first entry there is Random, already the chosen dragon, so the selected
		// marker shows.
		tabs.selectedTab = TabManager.TabType.DRAGON;
		tabs.Next();
		Assert.True(tabs.selectedObj.activeSelf);
		Assert.Equal(new[] { "Random" }, Shown(previews));
		// The next dragon, the first minion, offers the select button. Once it is chosen, the
		// selected marker replaces that button.
		tabs.Next();
		Assert.True(tabs.selectObj.activeSelf);
		tabs.SelectClicked();
		Assert.Equal(EnemyTheme.Minion_First, WelrinorSingleton<BubbleThemeManager>.Instance.dragTheme);
		Assert.True(tabs.selectedObj.activeSelf);
		Assert.False(tabs.selectObj.activeSelf);

		// Close leaves no preview active, which includes the random character display shown
		// earlier.
		tabs.Close();
		Assert.Empty(Shown(previews));
	}

	[Fact]
	public void TabVisibilityItemsShowTheChosenTabAndCloseTheOthers()
	{
		// One item has no tween and the other carries a TweenMe. The plain item switches its
		// active flag at once. The tweened one stays active while its tween runs, turns off within
		// half a second, and when shown again ends at full scale.
		TabVisibilityItem plain = Make<TabVisibilityItem>();
		plain.me = TabManager.TabType.CHARACTER;
		TabVisibilityItem tweened = Make<TabVisibilityItem>();
		tweened.gameObject.AddComponent<TweenMe>();
		tweened.me = TabManager.TabType.DRAGON;

		plain.TabValueChanged(TabManager.TabType.CHARACTER);
		tweened.TabValueChanged(TabManager.TabType.CHARACTER);
		Assert.True(plain.gameObject.activeSelf);
		Assert.True(tweened.gameObject.activeSelf);
		Player.RunFor(0.5f);
		Assert.False(tweened.gameObject.activeSelf);

		plain.TabValueChanged(TabManager.TabType.DRAGON);
		tweened.TabValueChanged(TabManager.TabType.DRAGON);
		Assert.False(plain.gameObject.activeSelf);
		Player.RunFor(0.5f);
		Assert.True(tweened.gameObject.activeSelf);
		Assert.Equal(Vector3.one, tweened.transform.localScale);
	}

	[Fact]
	public void CharactersUIShowsOnlyTheMatchingPreview()
	{
		Game(45);
		CharactersUI previews = Previews();
		// The first character entry gets a theme-screen position and scale through SetField. Show
		// with true then puts them on the skeleton's pivot, the item's parent.
		Languages.SetField(previews.mycharacters[0], "positionThemeUI", new Vector3(0f, 50f, 0f));
		Languages.SetField(previews.mycharacters[0], "scaleThemeUI", 2f * Vector3.one);

		// Show accepts each of the four theme enums and leaves active only the child whose theme
		// matches.
		previews.Show(EnemyTheme.Minion_First);
		Assert.Equal(new[] { "Minion_First" }, Shown(previews));
		previews.Show(CharacterTheme.PlrCharacter_1, true);
		Assert.Equal(new[] { "PlrCharacter_1" }, Shown(previews));
		Transform pivot = previews.mycharacters[0].item.transform.parent;
		Assert.Equal(new Vector3(0f, 50f, 0f), pivot.localPosition);
		Assert.Equal(2f * Vector3.one, pivot.localScale);
		previews.Show(RescueBirdTheme.FlyAway_Bird_Pink);
		Assert.Equal(new[] { "FlyAway_Bird_Pink" }, Shown(previews));
		previews.Show(Animals.Bg_Creature_7);
		Assert.Equal(new[] { "Bg_Creature_7" }, Shown(previews));

		// No child has the red bird's theme, so Show logs an error and leaves every preview
		// hidden.
		previews.Show(RescueBirdTheme.FlyAway_Bird_Red);
		Assert.Contains("Error: No char found: FlyAway_Bird_Red", logs);
		Assert.Empty(Shown(previews));

		// Random is shown first so that CloseAll has something to hide.
		previews.Show(CharacterTheme.Random);
		previews.CloseAll();
		Assert.Empty(Shown(previews));
	}

	[Fact]
	public void ACharacterPreviewShownWhileHiddenUsesItsOwnSkeletonInsteadOfLoadingAnother()
	{
		Game(45);
		CharactersUI previews = Previews();
		// A prefab is registered for character 1, but the preview already has a skeleton under its
		// Pivot. Show keeps that skeleton, and the prefab adds none.
		Player.RegisterAsset("CharacterUI/Players/PlrCharacter_1", Prefab(true));

		previews.Show(CharacterTheme.PlrCharacter_1);

		CharacterThemeDisplayItem character = previews.mycharacters[0];
		Assert.Single(character.GetComponentsInChildren<SkeletonAnimation>(true));
		Assert.Equal("Pivot", character.item.transform.parent.name);

		// Without a skeleton of its own, the hidden preview finds the one its prefab brings.
		character = previews.mycharacters[1];
		// Destroying the Pivot child removes the second character's own skeleton. Showing it then
		// loads the registered prefab, whose skeleton sits inside it, so the chain is skeleton,
		// prefab Pivot, prefab root, display item.
		Object.DestroyImmediate(character.transform.GetChild(0).gameObject);
		Player.RegisterAsset("CharacterUI/Players/PlrCharacter_3", Prefab(true));
		previews.Show(CharacterTheme.PlrCharacter_3);
		Assert.Same(character.transform, character.item.transform.parent.parent.parent);
	}

	[Fact]
	public void DisplayItemsHideWhenOnlyUnlockedAreWantedElseLoadTheirSkeletonAndFollowTheLock()
	{
		Game(45);
		// Each item is activated only after me and unlockedOnly are set. Character 3 is locked at
		// level 45, so with unlockedOnly the item turns itself off and loads no skeleton.
		CharacterThemeDisplayItem locked = Asleep<CharacterThemeDisplayItem>();
		locked.me = CharacterTheme.PlrCharacter_3;
		locked.unlockedOnly = true;
		locked.gameObject.SetActive(true);
		Assert.False(locked.gameObject.activeSelf);
		Assert.Null(locked.item);

		// Character 2 is unlocked, so its item stays and loads the nested prefab. That puts the
		// display item three parents above the skeleton.
		Player.RegisterAsset("CharacterUI/Players/PlrCharacter_2", Prefab(true));
		CharacterThemeDisplayItem character = Asleep<CharacterThemeDisplayItem>();
		character.me = CharacterTheme.PlrCharacter_2;
		character.unlockedOnly = true;
		character.gameObject.SetActive(true);
		Assert.Same(character.transform, character.item.transform.parent.parent.parent);

		// This prefab has its skeleton on its root, so a loaded dragon item is the direct parent.
		// The third minion is locked at 45. With unlockedOnly false the item stays and loads it;
		// with true it hides and loads nothing. The lock-only object is on in both cases.
		Player.RegisterAsset("CharacterUI/Enemies/Minion_Third", Prefab(false));
		foreach (bool unlockedOnly in new[] { false, true })
		{
			DragonThemeDisplayItem dragon = Asleep<DragonThemeDisplayItem>();
			dragon.me = EnemyTheme.Minion_Third;
			dragon.unlockedOnly = unlockedOnly;
			dragon.lockOnlyObj = Empty(dragon, "Lock");
			dragon.gameObject.SetActive(true);
			Assert.Equal(!unlockedOnly, dragon.gameObject.activeSelf);
			Assert.Equal(!unlockedOnly, dragon.item != null && dragon.item.transform.parent == dragon.transform);
			Assert.True(dragon.lockOnlyObj.activeSelf);
		}

		// The bird plays a mood at once, then another after 3 to 10 s, until it is hidden.
		string[] moods = { "Idle", "Happy", "Sad", "Fly_Down" };
		BabyBirdThemeDisplayItem bird = Asleep<BabyBirdThemeDisplayItem>(typeof(Animator));
		bird.me = RescueBirdTheme.FlyAway_Bird_Pink;
		bird.playDisplayAnim = true;
		bird.gameObject.SetActive(true);
		Assert.Contains(bird.GetComponent<Animator>().playingState, moods);
		// The first animator is swapped for a fresh one, so the next mood can be told apart from
		// the first. Nothing plays at 2.9 s, under the 3 s minimum, and a mood is playing by 10.1
		// s, past the 10 s maximum.
		Object.DestroyImmediate(bird.GetComponent<Animator>());
		Animator next = bird.gameObject.AddComponent<Animator>();
		Player.RunFor(2.9f);
		Assert.Null(next.playingState);
		Player.RunFor(7.2f);
		Assert.Contains(next.playingState, moods);
		// Hiding the bird ends the cycle. A fresh animator stays idle for 11 s, which is longer
		// than the longest wait.
		bird.gameObject.SetActive(false);
		Object.DestroyImmediate(next);
		next = bird.gameObject.AddComponent<Animator>();
		Player.RunFor(11f);
		Assert.Null(next.playingState);
	}

	[Fact]
	public void BlinkerCyclesItsCharactersImagesThemeUIShowsAndClosesAndTheFlyingBirdIsUnlocked()
	{
		Sprite open = new Sprite(), shut = new Sprite();
		Player.RegisterAsset("GameCharacters/PlrCharacter_2/Images/Normal/1", open);
		Player.RegisterAsset("GameCharacters/PlrCharacter_2/Images/Normal/2", shut);
		Player.RegisterAsset("GameCharacters/PlrCharacter_1/Images/Normal/1", new Sprite());
		CharacterThemeImageBlinker blinker = Asleep<CharacterThemeImageBlinker>(typeof(Image));
		blinker.me = CharacterTheme.PlrCharacter_2;
		blinker.gameObject.SetActive(true);
		Image image = blinker.GetComponent<Image>();
		// With time scale zero the blink still runs, so it uses unscaled time. The shut frame
		// appears by 0.55 s, and the open frame is back by 1.05 s.
		Time.timeScale = 0f;
		Assert.Same(open, image.sprite);
		Player.RunFor(0.55f);
		Assert.Same(shut, image.sprite);
		Player.RunFor(0.5f);
		Assert.Same(open, image.sprite);

		Time.timeScale = 1f;
		// Show activates the screen's tweener, and Close turns it off once the half-second tween
		// has run.
		BubbleThemeUI screen = Asleep<BubbleThemeUI>();
		screen.myTweener = Child<PlaneTweener>(screen);
		screen.Show();
		Assert.True(screen.myTweener.gameObject.activeInHierarchy);
		screen.Close();
		Player.RunFor(0.5f);
		Assert.False(screen.myTweener.gameObject.activeSelf);

		// SelectRandomTheme stores its pick in a static field, and the pick must be a fly-bird
		// animal.
		FlyBirdThemeController.SelectRandomTheme();
		Assert.True(FlyBirdThemeController.SELECTED_ANIMAL_THEME.IsFlyBird());
	}
}
