/*
 * Drives small MonoBehaviours and services through a simulated player by stepping frames and time,
 * changing screen size, clock or files, and then asserting on the resulting components. Components
 * are usually created inactive with Asleep so that fields can be set, some by reflection through
 * Languages.SetField, before the first enable runs. Screen size, time scale and the test bundle
 * file are shared, so each test saves and restores them.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The small UI helpers: animated images, particles, seasonal objects, toggles, layouts, the top bar and the services
/// that watch the screen, run routines and read asset bundles.
/// </summary>
public class WidgetTests : GameTest
{
	[Fact]
	public void AnimatedImagesCycleEveryHalfSecondOfRealTimeAndParticlesRunWhilePaused()
	{
		// The component loads each image from resourcePath plus a file name, so these two
		// registrations supply frames "a" and "b".
		Sprite a = new Sprite(), b = new Sprite();
		Player.RegisterAsset("Anim/a", a);
		Player.RegisterAsset("Anim/b", b);
		AnimatedResourceImages images = Asleep<AnimatedResourceImages>(typeof(Image));
		images.resourcePath = "Anim/";
		images.fileNames = new[] { "a", "b" };
		images.gameObject.SetActive(true);
		Image image = images.GetComponent<Image>();
		// Time scale is 0, yet frames still change: after 0.55 s the image shows b, and 0.5 s
		// later it shows a again.
		Time.timeScale = 0f;
		Assert.Same(a, image.overrideSprite);
		Player.RunFor(0.55f);
		Assert.Same(b, image.overrideSprite);
		Player.RunFor(0.5f);
		Assert.Same(a, image.overrideSprite);

		// The particle time reaches about 1 s while time is paused. After time scale goes back to
		// 1, another second is expected to leave it in the same range.
		ParticleSystem particles = Make<UnscaledParticleSystem>().GetComponent<ParticleSystem>();
		Player.RunFor(1f);
		Assert.InRange(particles.time, 0.95f, 1.05f);
		Time.timeScale = 1f;
		Player.RunFor(1f);
		Assert.InRange(particles.time, 0.95f, 1.05f);
	}

	[Fact]
	public void StreamLifetimeLerpsFromMaxOnATabletToMinOnATallPhone()
	{
		int width = Screen.width, height = Screen.height;
		try
		{
			// Each entry holds width, height and expected lifetime. A 1536×2048 screen should
			// yield the max of 4, and a 900×1950 screen should yield the min of 2.
			foreach (var screen in new[] { new[] { 1536, 2048, 4 }, new[] { 900, 1950, 2 } })
			{
				Screen.width = screen[0];
				Screen.height = screen[1];
				// Called with true after each size change so that the stream, enabled below, reads
				// the value for the new screen.
				WelrinorUILib.GetMyLerpResolution(true);
				StreamController stream = Asleep<StreamController>(typeof(ParticleSystem));
				Languages.SetField(stream, "maxStartLifeTime", 4f);
				Languages.SetField(stream, "minStartLifeTime", 2f);
				stream.gameObject.SetActive(true);
				Assert.Equal(screen[2], stream.GetComponent<ParticleSystem>().startLifetime, 3);
			}
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
			// Called again after restoring the size so later tests don't see the last test screen.
			WelrinorUILib.GetMyLerpResolution(true);
		}
	}

	[Fact]
	public void ChristmasObjectsGoOutsideTheSeasonAndShowSnowInIt()
	{
		// On 1 July the object is destroyed within a frame. The check uses Unity's overloaded null
		// comparison, which is true for destroyed objects.
		UnbiasedTime.Instance.SetNow(new DateTime(2026, 7, 1));
		ChristmasTime summer = Make<ChristmasTime>();
		summer.snowEffects = new GameObject("Snow");
		Player.Frame();
		Assert.True(summer == null);

		// On 20 December the object survives and switches its snow object on.
		UnbiasedTime.Instance.SetNow(new DateTime(2026, 12, 20));
		ChristmasTime winter = Make<ChristmasTime>();
		winter.snowEffects = new GameObject("Snow");
		winter.snowEffects.SetActive(false);
		Player.Frame();
		Assert.True(winter != null);
		Assert.True(winter.snowEffects.activeSelf);
	}

	[Fact]
	public void ToggleObjectsFollowAndOpposeItAndCloseTweenedOnesEitherWay()
	{
		// The popup carries TweenMe, and the asserts show it stays active until its close finishes
		// about 0.4 s later. The null entry in toEnable must be skipped without error.
		GameObject shown = new GameObject("Shown"), hidden = new GameObject("Hidden"), popup = new GameObject("Popup", typeof(TweenMe));
		shown.SetActive(false);
		ToggleObjects toggle = Asleep<ToggleObjects>();
		toggle.toEnable = new[] { shown, null };
		toggle.toDisable = new[] { hidden, popup };
		toggle.gameObject.SetActive(true);
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
		Assert.True(popup.activeSelf);
		Player.RunFor(0.4f);
		Assert.False(popup.activeSelf);

		popup.SetActive(true);
		// Disabling the toggle reverses both lists: shown goes off, hidden comes back, and the
		// tweened popup closes again after a delay.
		toggle.gameObject.SetActive(false);
		Assert.False(shown.activeSelf);
		Assert.True(hidden.activeSelf);
		Player.RunFor(0.4f);
		Assert.False(popup.activeSelf);
	}

	/// <summary>
	/// Creates a RectTransform with the given width and a height of 100, to serve as a layout
	/// container.
	/// </summary>
	static RectTransform Rect(string name, float width)
	{
		var go = new GameObject(name, typeof(RectTransform));
		var rect = go.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(width, 100);
		return rect;
	}

	[Fact]
	public void LayoutSpacingDividersPaddingAndWorldSpritePlaces()
	{
		HorizontalLayoutGroup row = Rect("Row", 1000).gameObject.AddComponent<HorizontalLayoutGroup>();
		GridLayoutGroup grid = Rect("Grid", 500).gameObject.AddComponent<GridLayoutGroup>();
		// One spacing component per group, with isGridLayout set only for the grid. After one
		// frame, the 1000-wide row expects spacing 40 and the 500-wide grid expects x spacing
		// -4.5.
		foreach (LayoutGroup group in new LayoutGroup[] { row, grid })
		{
			DynamicLayoutSpacing spacing = Asleep<DynamicLayoutSpacing>();
			Languages.SetField(spacing, "layoutGroup", group);
			Languages.SetField(spacing, "isGridLayout", group == grid);
			spacing.gameObject.SetActive(true);
		}
		Player.Frame();
		Assert.Equal(40f, row.spacing, 3);
		Assert.Equal(-4.5f, grid.spacing.x, 3);

		MapSideLayoutController side = Asleep<MapSideLayoutController>();
		var active = new RectOffset(10, 10, 5, 5);
		Languages.SetField(side, "layoutGroup", row);
		Languages.SetField(side, "activePadding", active);
		Languages.SetField(side, "hideDivider", true);
		// Each item holds Holder/divider. With item 2 inactive, the asserts expect only the first
		// divider shown: item 1 is the last active item, and item 2 is inactive.
		var dividers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var item = new GameObject("Item" + i);
			item.transform.SetParent(side.transform);
			var holder = new GameObject("Holder");
			holder.transform.SetParent(item.transform);
			dividers[i] = new GameObject("divider");
			dividers[i].transform.SetParent(holder.transform);
			dividers[i].SetActive(false);
		}
		side.transform.GetChild(2).gameObject.SetActive(false);
		side.gameObject.SetActive(true);
		Player.RunFor(0.1f);
		Assert.Same(active, row.padding);
		Assert.True(dividers[0].activeSelf);
		Assert.False(dividers[1].activeSelf);
		Assert.False(dividers[2].activeSelf);

		FixAllYPosition world = Make<FixAllYPosition>();
		Sprite[] sprites = { new Sprite(), new Sprite() };
		world.toSet = sprites;
		// Only the WorldSprite children are expected to change. Both WorldSprite1 and WorldSprite3
		// receive sprites[0], WorldSprite3 moves to y 15.36, and Other keeps no sprite.
		foreach (string name in new[] { "WorldSprite1", "WorldSprite3", "WorldSpriteX", "Other" })
			new GameObject(name, typeof(SpriteRenderer)).transform.SetParent(world.transform);
		world.toSetYpos = world.toSetSprites = true;
		Player.Frame();
		Assert.Equal(15.36f, world.transform.Find("WorldSprite3").localPosition.y, 3);
		Assert.Same(sprites[0], world.transform.Find("WorldSprite3").GetComponent<SpriteRenderer>().sprite);
		Assert.Same(sprites[0], world.transform.Find("WorldSprite1").GetComponent<SpriteRenderer>().sprite);
		Assert.Null(world.transform.Find("Other").GetComponent<SpriteRenderer>().sprite);
		Assert.Contains("Log: ---- FixAllYPosition All sprites set-----", logs);
		// Both request flags are cleared after one frame, so the placement runs once per request.
		Assert.False(world.toSetYpos || world.toSetSprites);
	}

	[Fact]
	public void TopBarKeepsItsSortingWhileAnyGiftIsShownAndActionsRunOnEachEnable()
	{
		TopBar bar = Asleep<TopBar>(typeof(Canvas), typeof(GraphicRaycaster));
		bar.gameObject.SetActive(true);
		Canvas canvas = bar.GetComponent<Canvas>();
		GraphicRaycaster raycaster = bar.GetComponent<GraphicRaycaster>();
		// Two ShowGift calls need three Reset calls before sorting override turns off. While a
		// gift is shown, the canvas uses layer "UI" order 103 and the raycaster is off.
		bar.ShowGift();
		bar.ShowGift();
		Assert.True(canvas.overrideSorting);
		Assert.Equal("UI", canvas.sortingLayerName);
		Assert.Equal(103, canvas.sortingOrder);
		Assert.False(raycaster.enabled);
		bar.Reset();
		Assert.True(canvas.overrideSorting);
		bar.Reset();
		bar.Reset();
		Assert.False(canvas.overrideSorting);
		Assert.True(raycaster.enabled);
		bar.ShowGift();
		Assert.True(canvas.overrideSorting);

		int calls = 0;
		CallUnityActions actions = Asleep<CallUnityActions>();
		// The null slot is skipped. The listeners add 1 and 10, giving 11 per enable, so a second
		// enable brings the total to 22.
		actions.eventList = new[] { new UnityEvent(), null, new UnityEvent() };
		actions.eventList[0].AddListener(() => calls++);
		actions.eventList[2].AddListener(() => calls += 10);
		actions.gameObject.SetActive(true);
		Assert.Equal(11, calls);
		actions.gameObject.SetActive(false);
		actions.gameObject.SetActive(true);
		Assert.Equal(22, calls);
	}

	/// <summary>
	/// Increments the counter once per resumed frame, and never ends on its own.
	/// </summary>
	static IEnumerator Count(int[] counter)
	{
		while (true)
		{
			counter[0]++;
			yield return null;
		}
	}

	[Fact]
	public void CoroutineManagerOrientationMonitorAndAssetBundles()
	{
		var counter = new int[1];
		// Before Initialize, StartCo returns null and StopCo(null) returns false.
		Assert.Null(WelrinorCoroutineManager.StartCo(Count(counter)));
		Assert.False(WelrinorCoroutineManager.StopCo(null));
		WelrinorSingleton<WelrinorCoroutineManager>.Instance.Initialize();
		Coroutine co = WelrinorCoroutineManager.StartCo(Count(counter));
		// About 0.1 s gives 6 to 8 counts. After StopCo, the count stays in that range through
		// another 0.1 s.
		Player.RunFor(0.1f);
		Assert.InRange(counter[0], 6, 8);
		Assert.True(WelrinorCoroutineManager.StopCo(co));
		Player.RunFor(0.1f);
		Assert.InRange(counter[0], 6, 8);

		int width = Screen.width, height = Screen.height;
		try
		{
			DeviceOrientationMonitor monitor = WelrinorSingleton<DeviceOrientationMonitor>.Instance;
			Assert.Equal(DeviceOrientationMonitor.Orientation.NONE, monitor.orientation);
			int changes = 0;
			// The handler is attached before the first update, so both changes count: NONE to
			// PORTRAIT, then PORTRAIT to LANDSCAPE after the screen becomes 2400×1080.
			monitor.OrientationChanged += () => changes++;
			Player.RunFor(0.1f);
			Assert.Equal(DeviceOrientationMonitor.Orientation.PORTRAIT, monitor.orientation);
			Screen.width = 2400;
			Screen.height = 1080;
			Player.RunFor(0.1f);
			Assert.Equal(DeviceOrientationMonitor.Orientation.LANDSCAPE, monitor.orientation);
			Assert.Equal(2, changes);
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
		}

		string bundle = Path.Combine(Application.streamingAssetsPath, WelrinorAssetBundleManager.GAME_BG_BUNDLE_NAME);
		Directory.CreateDirectory(Application.streamingAssetsPath);
		// The background bundle file lists one name per line. The music bundle file is never
		// written, so loading it fails and is logged.
		File.WriteAllLines(bundle, new[] { "forest", "beach" });
		try
		{
			WelrinorAssetBundleManager bundles = WelrinorSingleton<WelrinorAssetBundleManager>.Instance;
			Sprite forest = bundles.GetGameBg("forest");
			Assert.Equal("forest", forest.name);
			// A second request for the same name returns the same sprite instance, and an unknown
			// name returns null.
			Assert.Same(forest, bundles.GetGameBg("forest"));
			Assert.Null(bundles.GetGameBg("desert"));
			Assert.Null(bundles.GetGameMusic("theme"));
			Assert.Contains("Log: Failed to load AssetBundle:" + WelrinorAssetBundleManager.GAME_MUSIC_BUNDLE_NAME, logs);
		}
		finally
		{
			File.Delete(bundle);
		}
	}
}
