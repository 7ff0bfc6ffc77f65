/*
 * Tests call Level first. It fills BaseManager's sounds, registers the prefabs and a builder for
 * scene 5 with the player, then loads that scene and steps two frames. Further objects are then
 * made by hand inside it, and their private serialized fields are wired through Set and Get.
 * Prefabs, sounds and the bird loader are kept across loads so that they outlive the scene reloads
 * some tests trigger. Dispose runs after each test and puts back the static values the tests
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The level scene (5) as the host makes it: board, reporter, character manager with its spawners and the dragon's
/// path, the HUD if asked; the character and dragon prefabs; every sound, a second long and named "group.field".
/// No script may throw (the player logs what a Unity message throws); the game's static state is put back.
/// </summary>
public abstract class LevelTest : GameTest, IDisposable
{
	/// <summary>
	/// Captured once when the type is first used, so Dispose can restore a percentage that a test
	/// raised to 100.
	/// </summary>
	static readonly float birdShow = AppConfig.BIRD_SHOW_PERCENTAGE;

	/// <summary>
	/// xUnit disposes the test class after each test. The exception check comes after the resets,
	/// so they run even when it fails.
	/// </summary>
	public void Dispose()
	{
		GlobalData.SetCurrentLevel(1);
		AppConfig.BIRD_SHOW_PERCENTAGE = birdShow;
		LevelSelectController.needShowPlayDialog = BabyBirdController.IsBirdAttacking = false;
		Assert.DoesNotContain(logs, log => log.StartsWith("Exception"));
	}

	/// <summary>Sets fields as a scene's saved values do: a name, then its value, and so on.</summary>
	protected static void Set(object target, params object[] fieldsAndValues)
	{
		// Steps through name and value pairs, two at a time. An odd count reads past the end of
		// the array and throws.
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			Languages.SetField(target, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
	}

	protected static T Get<T>(object target, string field)
	{
		// Searches only fields declared on the runtime type, public or not, so a private field of
		// a base class is not found. An unknown name makes GetField return null, and a wrong T
		// fails the cast.
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>Made inactive, so that its fields are set before it wakes.</summary>
	protected static GameObject Child(Component parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		// Parenting with worldPositionStays false puts the child at the parent's local origin.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	protected static Transform Point(Component parent, float x, float y)
	{
		Transform point = Child(parent, "Point").transform;
		// The position is set in world space after parenting, so the given coordinates are
		// absolute.
		point.position = new Vector3(x, y, 0);
		return point;
	}

	protected static SkeletonDataAsset Skeleton(IEnumerable<string> anims, params (string, float, (string, float)[])[] more)
	{
		// Plain names become one-second animations. Each tuple gives a name, a duration and its
		// event names with times.
		var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		foreach (string anim in anims)
			asset.AddAnimation(anim, 1f);
		foreach (var (anim, duration, events) in more)
			asset.AddAnimation(anim, duration, events);
		return asset;
	}

	protected static WelrinorText Text(Component parent)
	{
		return Child(parent, "Text", typeof(TextMeshProUGUI)).AddComponent<WelrinorText>();
	}

	/// <summary>
	/// 44100 mono samples at 44100 Hz make a clip one second long.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

	protected static string Playing(Component on)
	{
		AudioSource source = on.GetComponent<AudioSource>();
		// Returns null when there is no AudioSource or it is silent. Otherwise it returns the clip
		// name, which Level sets to group.field.
		return source != null && source.isPlaying ? source.clip.name : null;
	}

	/// <summary>
	/// Inactive children are included in the search, so the animation name can be read even while
	/// its object is hidden.
	/// </summary>
	protected static string Anim(Component on) { return on.GetComponentInChildren<SkeletonAnimation>(true).AnimationName; }

	static GameObject Prefab(string name, params Type[] components)
	{
		var go = new GameObject(name);
		// The template is made inactive before components are added, so they don't wake on it. It
		// is kept across loads so the registered asset outlives scene changes.
		go.SetActive(false);
		Object.DontDestroyOnLoad(go);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	static void CharacterPrefab()
	{
		GameObject go = Prefab("PlrCharacter_1", typeof(SkeletonAnimation), typeof(CharacterItem), typeof(WelrinorAudioSource));
		go.GetComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(new[] { "Entry", "Aim", "Shoot", "Shoot_Tensed", "Idle",
			"Idle_2", "Idle_Tensed", "Continue", "Happy_Enemy_Hit", "Sad_Bubble_Miss", "Transition_Crying", "Crying", "Coin_Anticipate",
			"Coin_Collect", "Win", "Win_2" }, ("Powerup", 1f, new[] { ("Spawn", 0.3f), ("Throw", 0.6f) }));
		GameObject place = Child(go.transform, "PowerupPlace", typeof(BoneFollower), typeof(_TweenPosition));
		Child(place.transform, "Bubble");
		var tween = place.GetComponent<_TweenPosition>();
		// The curve type is read from the component's current tweenCurves array, so that field
		// must already hold an array. One default element of that type is then made without naming
		// it.
		Array curves = Array.CreateInstance(Get<Array>(tween, "tweenCurves").GetType().GetElementType(), 1);
		curves.SetValue(Activator.CreateInstance(curves.GetType().GetElementType()), 0);
		Set(tween, "tweenCurves", curves, "durations", new List<float> { 1f });
		Set(go.GetComponent<CharacterItem>(), "spineAnimation", go.GetComponent<SkeletonAnimation>(), "audioSource", go.GetComponent<WelrinorAudioSource>(),
			"aimEffect", Child(go.transform, "AimEffect"), "powerupPlace", place.GetComponent<BoneFollower>(), "spawnPowerUpEvent", "Spawn",
			"throwPowerUpEvent", "Throw");
		// The registration path matches the theme the character spawner picks in scene 5.
		Player.RegisterAsset("Players/PlrCharacter_1", go);
	}

	static void DragonPrefab(EnemyTheme theme)
	{
		GameObject go = Prefab(theme.ToString(), typeof(WelrinorAudioSource), typeof(SkeletonAnimation), typeof(DragonItem));
		go.GetComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(new[] { "Idle", "Idle_2", "Aim", "Hit", "Die", "Die_Ctd",
			"Happy", "Continue" }, ("Entry", 2.9f, new[] { ("Walk", 0.5f) }), ("Angry", 1f, new[] { ("Smoke", 0.1f), ("Fire", 0.2f), ("Power", 0.5f) }));
		DragonItem dragon = go.GetComponent<DragonItem>();
		dragon.me = theme;
		dragon.startPosition = new Vector3(5, 0, 0);
		dragon.endPosition = new Vector3(3, 0, 0);
		// All three time scales are 1, so spine durations equal the test's waits.
		dragon.idleTimeScale = dragon.hitTimeScale = dragon.happyTimeScale = 1f;
		Set(dragon, "spineAnimation", go.GetComponent<SkeletonAnimation>(), "dragonEffectPoint", go.transform, "dragonSmoke", Child(go.transform, "Smoke"),
			"dragonFire", Child(go.transform, "Fire"), "rewardPrefab", Prefab("Reward"), "rewardReachTime", 0.5f, "spineEvent1", "Walk",
			"spineEvent2", "Smoke", "spineEvent3", "Fire", "spineEvent4", "Power");
		Player.RegisterAsset("Enemies/" + theme, go);
	}

	/// <summary>Registers scene 5 and loads it: the character, the dragon of that theme unless None, the HUD if asked.</summary>
	protected static void Level(int level, EnemyTheme dragon = EnemyTheme.None, bool hud = false)
	{
		GlobalData.SetCurrentLevel(level);
		// A new BaseManager is made on each call. Each of its public fields is a group, and each
		// field of that group gets a clip named group.field, or four clips group.field0..3 when
		// the field is an array.
		BaseManager sounds = new GameObject("BaseManager").AddComponent<BaseManager>();
		Object.DontDestroyOnLoad(sounds);
		foreach (FieldInfo group in typeof(BaseManager).GetFields())
			foreach (FieldInfo field in group.FieldType.GetFields())
				field.SetValue(group.GetValue(sounds), field.FieldType.IsArray
					? Enumerable.Range(0, 4).Select(i => Clip(group.Name + "." + field.Name + i)).ToArray()
					: Clip(group.Name + "." + field.Name));
		CharacterPrefab();
		if (dragon != EnemyTheme.None)
			DragonPrefab(dragon);
		// This builder fills scene 5 when it loads, here and on the reloads the restart and bird
		// tests cause.
		Player.RegisterScene(5, () =>
		{
			GameplayController board = new GameObject("Board").AddComponent<GameplayController>();
			// The board starts with 20 shots and 2 required squirrels.
			board.remainBubbleShoot = 20;
			board.requiredSquirrel = 2;
			board.canon = Point(board, 0, -4).gameObject;
			board._loadedBubble = Child(board.canon.transform, "Loaded", typeof(SpriteRenderer)).AddComponent<Bubble>();
			new GameObject("Reporter").AddComponent<GameplayAnimReporter>();
			// The manager is activated only after its spawners, dragon path and bird wait point
			// are set.
			LevelCharacterManager manager = Asleep<LevelCharacterManager>();
			manager.characterSpawner = new GameObject("CharacterSpawner").AddComponent<CharacterItemSpawner>();
			manager.characterSpawner.me = CharacterTheme.PlrCharacter_1;
			if (dragon != EnemyTheme.None)
			{
				manager.dragonSpawner = new GameObject("DragonSpawner").AddComponent<DragonItemSpawner>();
				manager.dragonSpawner.me = dragon;
			}
			manager.dragonPath = new[] { Point(manager, 3, 3), Point(manager, 2, 3), Point(manager, 1, 3) };
			manager.waitPointForBird = Point(manager, 2, 2);
			manager.gameObject.SetActive(true);
			if (hud)
				Hud();
		});
		SceneManager.LoadScene(5);
		// Two frames let the new scene's objects wake and start before the test continues.
		Player.Frame();
		Player.Frame();
	}

	static void Hud()
	{
		GameSceneController hud = Asleep<GameSceneController>();
		hud.LoseMenu = new GameObject("Lose");
		hud.ContinueMenu = new GameObject("Continue", typeof(ContinueUI));
		hud.settingButton = new GameObject("Settings", typeof(WelrinorEscapeButton)).GetComponent<Button>();
		GridLayoutGroup bar = Make<GridLayoutGroup>();
		ProgressBar_Controller lantern = Make<ProgressBar_Controller>();
		lantern.fillImage = lantern.gameObject.AddComponent<Image>();
		Set(hud, "scoreObj", new GameObject(), "birdCountObj", new GameObject(), "boostCanvasGroup", Make<CanvasGroup>(),
			"bottomCanvasGroup", Make<CanvasGroup>(), "hudCanvas", Make<Canvas>(), "levelUpButton", Make<Canvas>(), "levelupCircle", Make<Canvas>(),
			"topPanel", Make<TweenMe>(), "bottomPanel", Make<TweenMe>(), "boosterBar", bar, "lanternFill", lantern, "lockMaterial", new Material(),
			"boostButtons", Enumerable.Range(0, 5).Select(i => Point(bar, i, 0).gameObject.AddComponent<Image>().gameObject).ToArray()[1..]);
		hud.gameObject.SetActive(true);
	}

	/// <summary>The game loader's flying bird: it flies from (-3, 0) by (0, 0), where it rests, to (3, 0).</summary>
	protected static GameSceneLoader BirdLoader(out FlyingBird bird)
	{
		GameSceneLoader loader = Asleep<GameSceneLoader>();
		// Kept across loads so the same loader switches its map and game decorations as scenes
		// change.
		Object.DontDestroyOnLoad(loader);
		bird = Child(loader, "Bird").AddComponent<FlyingBird>();
		SWS.splineMove mover = Child(bird, "Mover").AddComponent<SWS.splineMove>();
		mover.waypoints = new[] { Point(loader, -3, 0), Point(loader, 0, 0), Point(loader, 3, 0) };
		// Only the second events entry is wired, and it calls ScreenPoint. It lines up with the
		// middle waypoint, where the bird rests.
		mover.events = new List<UnityEngine.Events.UnityEvent> { null, new UnityEngine.Events.UnityEvent() };
		mover.events[1].AddListener(bird.ScreenPoint);
		GameObject animal = Child(mover, "Animal", typeof(AnimalItem));
		Child(animal.transform, "Art", typeof(Animator));
		Child(bird, "Burst", typeof(ParticleSystem));
		Set(bird, "myAnimals", new[] { animal.GetComponent<AnimalItem>() }, "birdMover", mover);
		// The loader gets the bird plus one map loader and one game loader, which the tests toggle
		// between.
		Set(loader, "bird", bird.gameObject, "mapLoaders", new[] { Child(loader, "Map") }, "gameLoaders", new[] { Child(loader, "Game") });
		loader.gameObject.SetActive(true);
		return loader;
	}

	protected static SpeechBubble SpeechBubblePrefab()
	{
		SpeechBubble bubble = Asleep<SpeechBubble>();
		// The bubble gets a non-UI tween, a sprite renderer and two empty emote sprites for it to
		// show.
		Set(bubble, "tweenMe", bubble.gameObject.AddComponent<TweenMeNonUI>(), "emoteRenderer", bubble.gameObject.AddComponent<SpriteRenderer>(),
			"emotesSprites", new[] { new Sprite(), new Sprite() });
		return bubble;
	}
}
