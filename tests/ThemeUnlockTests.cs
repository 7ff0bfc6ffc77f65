/*
 * Tests the UnlockUI popup assembled by hand: a tweened plane with title and description texts, a
 * boost icon, a Spine parent holding a SkeletonGraphic and a shadow, and an audio source whose
 * clip is set after activation. Each Unlock or Show call replaces the content of the same popup.
 * Boosts and animals use the icon, while dragons and characters use the skeleton. The pivot
 * argument moves the rect's pivot, and None after Top leaves it at the top. A shown popup hides
 * itself after ten seconds of unscaled time.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ThemeScene;

/// <summary>
/// The popup that tells what unlocks, or has unlocked: an animal, a boost, a character, a dragon or a bird.
/// </summary>
public class ThemeUnlockTests : GameTest
{
	[Fact]
	public void EachUnlockShowsItsTextIconOrSkeletonAtItsPivotWithTheSoundAndHidesAfterTenRealSeconds()
	{
		Game(45);
		Sprite splash = new Sprite();
		// Boost icons are indexed by BoostType, so only the splash slot is filled.
		SpriteLoader.Instance.boostIcons = new Sprite[10];
		SpriteLoader.Instance.boostIcons[(int)BoostType.Splash] = splash;
		SpriteLoader.Instance.animalIcons = new[] { new Sprite() };
		UnlockUI popup = Asleep<UnlockUI>(typeof(RectTransform));
		popup.myTweener = Child<PlaneTweener>(popup);
		popup.titleText = Text(popup.myTweener);
		popup.descriptionText = Text(popup.myTweener);
		popup.boostItem = Child<BoostItem>(popup.myTweener);
		Image icon = popup.boostItem.gameObject.AddComponent<Image>();
		GameObject spine = Empty(popup.myTweener, "Spine");
		SkeletonGraphic skeleton = Child<SkeletonGraphic>(spine.transform);
		Languages.SetField(popup, "spineParentObject", spine);
		Languages.SetField(popup, "graphicsSpineAnim", skeleton);
		Languages.SetField(popup, "shadowObj", Empty(spine.transform, "Shadow"));
		Languages.SetField(popup, "welrinorAudioSource", Child<WelrinorAudioSource>(popup));
		popup.gameObject.SetActive(true);
		AudioSource sound = popup.GetComponentInChildren<AudioSource>();
		// The unlock clip is 441000 samples at 44100 Hz, ten seconds long, so a played sound is
		// still playing when checked.
		sound.clip = AudioClip.Create("unlock", 441000, 1, 44100, false);
		RectTransform rect = popup.GetComponent<RectTransform>();
		Assert.False(popup.myTweener.gameObject.activeSelf);

		// A boost fills title, unlock level and icon, hides the Spine parent, and Top gives pivot
		// (0.5, 1).
		popup.UnlockBoost(BoostType.Splash, WelrinorPivot.Top);
		Assert.True(popup.myTweener.gameObject.activeSelf);
		Assert.Equal("Splash", popup.titleText.Get());
		Assert.Equal("Unlocks at level 56", popup.descriptionText.Get());
		Assert.Same(splash, icon.sprite);
		Assert.True(icon.gameObject.activeSelf);
		Assert.False(spine.activeSelf);
		Assert.Equal(new Vector2(0.5f, 1f), rect.pivot);

		// A dragon loads its Spine asset into the skeleton at scale 2, plays Idle, and hides the
		// shadow.
		popup.UnlockDragonTheme(EnemyTheme.Boss, WelrinorPivot.None);
		Assert.Equal("Boss", popup.titleText.Get());
		Assert.Equal("Unlocks at level 100", popup.descriptionText.Get());
		Assert.False(icon.gameObject.activeSelf);
		Assert.True(spine.activeSelf);
		Assert.Same(Resources.Load<SkeletonDataAsset>("Spine/Enemies/Boss"), skeleton.skeletonDataAsset);
		Assert.Equal("Idle", skeleton.AnimationState.GetCurrent(0).Animation.Name);
		Assert.Equal(2f * Vector3.one, skeleton.transform.localScale);
		Assert.False(spine.transform.Find("Shadow").gameObject.activeSelf);
		Assert.Equal(new Vector2(0.5f, 1f), rect.pivot);

		// The meet text goes into the description, Bottom gives pivot (0.5, 0), and no sound
		// plays.
		popup.ShowDragonMeet(EnemyTheme.Boss, "Meet", "the boss", WelrinorPivot.Bottom);
		Assert.Equal("the boss", popup.descriptionText.Get());
		Assert.Equal(new Vector2(0.5f, 0f), rect.pivot);
		Assert.False(sound.isPlaying);

		popup.UnlockBabyBirdTheme(RescueBirdTheme.FlyAway_Bird_Pink, WelrinorPivot.None);
		Assert.Equal("Unlocked", popup.titleText.Get());
		Assert.Equal("Pink Birds", popup.descriptionText.Get());
		Assert.True(sound.isPlaying);

		// A character is shown at scale 2.5 rather than the dragon's 2.
		popup.UnlockCharacterTheme(CharacterTheme.PlrCharacter_2, WelrinorPivot.Left, true);
		Assert.Equal("Character 2", popup.descriptionText.Get());
		Assert.Same(Resources.Load<SkeletonDataAsset>("Spine/Players/PlrCharacter_2"), skeleton.skeletonDataAsset);
		Assert.Equal(2.5f * Vector3.one, skeleton.transform.localScale);
		// With time scale zero the popup is still up at 9.5 s and gone by 10.5 s, which shows the
		// hide delay runs on unscaled time. Hiding also turns off the Spine parent.
		Time.timeScale = 0f;
		Player.RunFor(9.5f);
		Assert.True(popup.myTweener.gameObject.activeSelf);
		Player.RunFor(1f);
		Assert.False(popup.myTweener.gameObject.activeSelf);
		Assert.False(spine.activeSelf);

		// Closing cancels the pending hide: the popup shown next stays.
		popup.UnlockAnimal(Animals.Bg_Creature_1, WelrinorPivot.Right, true);
		Assert.Equal("Unlocked", popup.titleText.Get());
		Assert.Equal("Blue Bird Friend", popup.descriptionText.Get());
		Assert.True(icon.gameObject.activeSelf);
		popup.Close();
		Player.RunFor(0.5f);
		Assert.False(popup.myTweener.gameObject.activeSelf);
		// Running 11 s covers the ten-second hide started by the call before Close.
		popup.UnlockAnimal(Animals.Bg_Creature_1, WelrinorPivot.Right);
		Player.RunFor(11f);
		Assert.True(popup.myTweener.gameObject.activeSelf);
	}
}
