using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The game's buttons, clicked as Unity's event system clicks them: a pointer click on their object.
/// </summary>
public class ButtonTests : GameTest
{
	static void Click(Component button)
	{
		Player.PointerClick(button.gameObject);
	}

	[Fact]
	public void CancelAutoPlayClickClearsThePlayDialogFlagOncePerClickGap()
	{
		LevelSelectController.needShowPlayDialog = true;
		CancelAutoPlayButton button = Make<CancelAutoPlayButton>();
		Click(button);
		Assert.False(LevelSelectController.needShowPlayDialog);

		// A second click within the click gap counts as the first one; after it, a click counts again.
		LevelSelectController.needShowPlayDialog = true;
		Click(button);
		Assert.True(LevelSelectController.needShowPlayDialog);
		// 0.6 seconds passes the click gap, so the next click counts.
		Player.RunFor(0.6f);
		Click(button);
		Assert.False(LevelSelectController.needShowPlayDialog);
	}

	[Fact]
	public void DuplicateButtonFiresItsTargetAtOnceOrAfterItsDelay()
	{
		int fired = 0;
		CancelAutoPlayButton target = Make<CancelAutoPlayButton>();
		target.AddOnClick(() => fired++);
		DuplicateButton dup = Make<DuplicateButton>();
		Click(dup);
		// With no dupButton set, a click fires nothing.
		Assert.Equal(0, fired);

		dup.dupButton = target;
		// Waiting past the click gap keeps the next click from being swallowed.
		Player.RunFor(0.6f);
		Click(dup);
		Assert.Equal(1, fired);

		// Scaled delay: a stopped clock holds it; the real-time delay runs anyway.
		dup.addDelay = true;
		Time.timeScale = 0f;
		Player.RunFor(1f);
		Click(dup);
		Player.RunFor(1f);
		Assert.Equal(1, fired);
		Time.timeScale = 1f;
		// The delayed click fires within 0.6 seconds once the clock runs at normal speed.
		Player.RunFor(0.6f);
		Assert.Equal(2, fired);

		// Set through reflection; on real time, the delay runs out while Time.timeScale is 0.
		Languages.SetField(dup, "timeIndependent", true);
		Time.timeScale = 0f;
		Player.RunFor(0.6f);
		Click(dup);
		Player.RunFor(0.6f);
		Assert.Equal(3, fired);

		// A target that is not interactable is not fired, even without a delay.
		target.IsInteractable = false;
		Languages.SetField(dup, "addDelay", false);
		Player.RunFor(1f);
		Click(dup);
		Assert.Equal(3, fired);
	}

	[Fact]
	public void PopupTypeButtonOpensItsPopupAtItsPivotOnlyWhenThereIsACanvas()
	{
		PopupTypeButton button = Make<PopupTypeButton>();
		button.myType = PopupCanvas.PopupType.LIFE_SHOP;
		button.pivot = WelrinorPivot.TopRight;
		Click(button);
		// With no PopupCanvas, the click creates none.
		Assert.False(WelrinorSingletonSafe<PopupCanvas>.HasInstance);

		PopupCanvas canvas = Make<PopupCanvas>();
		canvas.popups = new[] { Popup("Gems"), Popup("Lives"), Popup("Leaderboard") };
		Player.RunFor(1f);
		Click(button);
		Player.RunFor(0.5f);
		// LIFE_SHOP opens the second popup, not the first; after 0.5 seconds it is at full scale,
		// and TopRight gives pivot (1, 1).
		Assert.False(canvas.popups[0].gameObject.activeSelf);
		Assert.True(canvas.popups[1].gameObject.activeSelf);
		Assert.Equal(Vector3.one, canvas.popups[1].transform.localScale);
		Assert.Equal(new Vector2(1f, 1f), canvas.popups[1].GetComponent<RectTransform>().pivot);
	}

	static TweenMe Popup(string name)
	{
		var popup = new GameObject(name, typeof(TweenMe));
		popup.SetActive(false);
		return popup.GetComponent<TweenMe>();
	}

	[Fact]
	public void CustomButtonPressSinksTheSpriteSwapFaceOrShrinksTheTarget()
	{
		var face = new GameObject("Face");
		CustomButton button = Make<CustomButton>();
		button.targetGraphic = button.gameObject.AddComponent<Image>();
		face.transform.SetParent(button.transform);
		face.transform.localPosition = new Vector3(0, 5, 0);
		button.transition = Selectable.Transition.SpriteSwap;

		Player.PointerDown(button.gameObject);
		// Pressing lowers the face from y 5 to -7; releasing puts it back.
		Assert.Equal(new Vector3(0, -7, 0), face.transform.localPosition);
		Player.PointerUp(button.gameObject);
		Assert.Equal(new Vector3(0, 5, 0), face.transform.localPosition);

		button.transition = Selectable.Transition.ColorTint;
		// A size delta of 0.5 halves the scale on press, from 2 to 1, and release restores 2.
		button.SetSizeDelta(0.5f);
		button.transform.localScale = new Vector3(2, 2, 2);
		Player.PointerDown(button.gameObject);
		Assert.Equal(Vector3.one, button.transform.localScale);
		Player.PointerUp(button.gameObject);
		Assert.Equal(new Vector3(2, 2, 2), button.transform.localScale);
	}

	[Fact]
	public void OverlayShowRoutesTheClickToTheActionThenTheDarkBackgroundAndResetHidesIt()
	{
		var order = new List<string>();
		OverlayButtonController overlay = Make<OverlayButtonController>();
		Button dark = Make<Button>();
		dark.onClick.AddListener(() => order.Add("dark"));
		CancelAutoPlayButton highlighted = Make<CancelAutoPlayButton>();
		GameObject hand = new GameObject("Hand"), highlight = new GameObject("Highlight");
		Languages.SetField(overlay, "darkBGOverlay", dark);
		Languages.SetField(overlay, "overlayButton", highlighted);
		Languages.SetField(overlay, "pointingHand", hand);
		Languages.SetField(overlay, "highLightBG", highlight);

		overlay.Show(OverlayButtonController.OverlayItem.NONE, () => order.Add("none"));
		// NONE shows the pointing hand; Reset hides both the hand and the highlight.
		Assert.True(hand.activeSelf);
		overlay.Reset();
		Assert.False(hand.activeSelf || highlight.activeSelf);

		overlay.Show(OverlayButtonController.OverlayItem.SPIN_WHEEL, () => order.Add("spin"));
		Assert.True(hand.activeSelf && highlight.activeSelf);
		// While the overlay shows, the dark background button is disabled.
		Assert.False(dark.enabled);
		LevelSelectController.needShowPlayDialog = true;
		Click(highlighted);
		// The overlay's action runs before the dark background's click, and the button's own click
		// still clears the flag.
		Assert.Equal(new[] { "spin", "dark" }, order);
		Assert.False(LevelSelectController.needShowPlayDialog);

		overlay.Reset();
		Assert.True(dark.enabled);
		Assert.False(hand.activeSelf || highlight.activeSelf);
		// The button's own click stays; the overlay's action is gone.
		Player.RunFor(1f);
		LevelSelectController.needShowPlayDialog = true;
		Click(highlighted);
		Assert.Equal(2, order.Count);
		Assert.False(LevelSelectController.needShowPlayDialog);
		// So does a click from code, and neither while the button is not interactable.
		Player.RunFor(1f);
		LevelSelectController.needShowPlayDialog = true;
		highlighted.IsInteractable = false;
		Click(highlighted);
		highlighted.FireClick();
		Assert.True(LevelSelectController.needShowPlayDialog);
		highlighted.IsInteractable = true;
		highlighted.FireClick();
		Assert.False(LevelSelectController.needShowPlayDialog);
	}

	[Fact]
	public void PressedEffectHidesItsObjectsWhilePressedAndSwapsTheSprite()
	{
		PressedEffectController effect = Make<PressedEffectController>();
		// With no selectable set, the first frame logs this error.
		Player.Frame();
		Assert.Contains("Log: Error not able to intract with it", logs);

		effect = Make<PressedEffectController>();
		Button selectable = effect.gameObject.AddComponent<Button>();
		Image image = effect.gameObject.AddComponent<Image>();
		selectable.targetGraphic = image;
		var pressed = new Sprite();
		var star = new GameObject("Star");
		Languages.SetField(effect, "selectable", selectable);
		Languages.SetField(effect, "pressedSprite", pressed);
		Languages.SetField(effect, "disableObjects", new List<GameObject> { star });
		Player.Frame();

		Player.PointerDown(effect.gameObject);
		Assert.False(star.activeSelf);
		Assert.Same(pressed, image.overrideSprite);
		Player.PointerUp(effect.gameObject);
		Assert.True(star.activeSelf);
		// A click with no press in between leaves the objects shown.
		Player.PointerClick(effect.gameObject);
		Assert.True(star.activeSelf);
	}
}

/// <summary>
/// The cross promotion button against a picture server on 127.0.0.1 that answers each path with a 64 by 64 PNG.
/// </summary>
public class AppPromoTests : GameTest, IDisposable
{
	readonly TestServer server = new TestServer((path, body) => TestServer.Png(64, 64));

	/// <summary>
	/// xUnit makes a new instance per test and calls Dispose after it, so each test has its own
	/// server.
	/// </summary>
	public void Dispose()
	{
		server.Dispose();
	}

	string[] Asked()
	{
		// The lock keeps this read apart from the server adding requests.
		lock (server.Requests) return server.Requests.Select(r => r.Trim()).ToArray();
	}

	AppPromoAdButton MakeButton(out GameObject backup)
	{
		AppPromoAdButton button = Make<AppPromoAdButton>();
		button.img = button.gameObject.AddComponent<Image>();
		button.gameName = new GameObject("Name", typeof(TextMeshProUGUI), typeof(WelrinorText)).GetComponent<WelrinorText>();
		backup = button.backupButton = new GameObject("Backup");
		return button;
	}

	void AddApp()
	{
		WelrinorSingleton<AppInstallChecker>.Instance.promoApps.Add(new PromoApp
		{
			name = "Pop", url = "market://details?id=pop",
			iconUrls = new[] { server.Url + "a.png", server.Url + "b.png" }, interstitialUrls = new[] { server.Url + "i.png" }
		});
	}

	[Fact]
	public void FromLevel16ItShowsTheLeastViewedIconCountsTheViewAndPrefetchesTheNext()
	{
		AddApp();
		AppInstallChecker checker = WelrinorSingleton<AppInstallChecker>.Instance;
		// One view of a makes b the least viewed icon.
		checker.Viewed(server.Url + "a.png");
		LevelPlayerPrefs.SetUnlock(16);
		AppPromoAdButton button = MakeButton(out GameObject backup);
		Player.Frame();
		// The button stays hidden until the icon has been fetched.
		Assert.False(button.gameObject.activeSelf);

		// Three requests: the shown icon, the next one prefetched, and the interstitial.
		server.Until(() => button.gameObject.activeSelf && Asked().Length == 3);
		Assert.True(button.gameObject.activeSelf);
		Assert.False(backup.activeSelf);
		Assert.Equal(64, button.img.sprite.texture.width);
		Assert.Contains(button.gameName.Get(), new[] { "Pop", "Free Game", "New Game" });
		// The view of b is counted, so the next icon fetched is a.
		Assert.Equal(new[] { "/b.png", "/a.png", "/i.png" }, Asked());

		// A click records the hit and opens the popup; with the store link on and level 41, the store page.
		Player.RunFor(1f);
		Player.PointerClick(button.gameObject);
		Assert.Equal(new[] { "Button", "WelrinorCrossPromo", "GameCrossPromo", "-1", null }, WelrinorGoogleAnalytics.Client.EventHits[0]);
		Assert.Equal("Pop", WelrinorSingletonSafe<CrossPromoUI>.Instance.App.name);
		Assert.Empty(Application.openedUrls);
		// With directAppStore set and level 41 unlocked, the click opens the store link instead.
		button.directAppStore = true;
		LevelPlayerPrefs.SetUnlock(41);
		Player.RunFor(1f);
		Player.PointerClick(button.gameObject);
		Assert.Equal(new[] { "market://details?id=pop" }, Application.openedUrls);
	}

	[Fact]
	public void BelowTheLevelOrInTheLevelSceneOrWithoutAnAppItStaysHidden()
	{
		AddApp();
		LevelPlayerPrefs.SetUnlock(20);
		// Loading build index 5 puts the button in the level scene, where it stays hidden and the
		// backup shows.
		Player.RegisterScene(5, () => { });
		SceneManager.LoadScene(5);
		Player.Frame();
		AppPromoAdButton button = MakeButton(out GameObject backup);
		Player.RunFor(0.5f);
		Assert.False(button.gameObject.activeSelf);
		Assert.True(backup.activeSelf);
		Assert.Empty(Asked());

		// With no app, a click logs and asks for a rewarded video instead.
		WelrinorSingleton<AppInstallChecker>.Instance.promoApps.Clear();
		// Activated by hand so the click reaches the handler with no app left.
		button.gameObject.SetActive(true);
		Player.PointerClick(button.gameObject);
		Assert.Contains("Error: Showing cross promotion icon for null advertisement", logs);
		Assert.Contains("Log: AdvManager: rewarded video asked for, none to show", logs);
	}
}
