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
/// The level scene (5) as the host makes it: the board, the reporter, the character manager with its spawners and
/// the dragon's path, optionally the HUD; the character and dragon prefabs and every sound, each clip named
/// "group.field" and a second long.
/// </summary>
public abstract class LevelTest : GameTest, IDisposable
{
	/// <summary>No script threw while the test ran (the player logs what a Unity message throws).</summary>
	public void Dispose()
	{
		Assert.DoesNotContain(logs, log => log.StartsWith("Exception"));
	}

	protected static readonly string[] CharacterAnims = { "Entry", "Aim", "Shoot", "Shoot_Tensed", "Idle", "Idle_2", "Idle_Tensed",
		"Continue", "Happy_Enemy_Hit", "Happy_Bubble_Combo", "Happy_Bubble_Hit", "Sad_Bubble_Miss", "Happy-PenguinRescued",
		"Transition_Crying", "Crying", "Coin_Anticipate", "Coin_Collect", "Win", "Win_2" };

	protected static void Set(object target, string field, object value) { Languages.SetField(target, field, value); }

	protected static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>Made inactive, so that its fields are set before it wakes.</summary>
	protected static T Asleep<T>(string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	protected static GameObject Child(Component parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	protected static SkeletonDataAsset Skeleton(IEnumerable<string> anims, params (string, float, (string, float)[])[] more)
	{
		var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		foreach (string anim in anims)
			asset.AddAnimation(anim, 1f);
		foreach (var (anim, duration, events) in more)
			asset.AddAnimation(anim, duration, events);
		return asset;
	}

	protected static WelrinorText Text(Component parent = null)
	{
		var go = new GameObject("Text", typeof(TextMeshProUGUI));
		go.transform.SetParent(parent == null ? null : parent.transform);
		return go.AddComponent<WelrinorText>();
	}

	protected static BaseManager Sounds()
	{
		BaseManager sounds = new GameObject("BaseManager").AddComponent<BaseManager>();
		Object.DontDestroyOnLoad(sounds);
		foreach (FieldInfo group in typeof(BaseManager).GetFields())
			foreach (FieldInfo field in group.FieldType.GetFields())
				field.SetValue(group.GetValue(sounds), field.FieldType.IsArray
					? Enumerable.Range(0, 4).Select(i => Clip(group.Name + "." + field.Name + i)).ToArray()
					: Clip(group.Name + "." + field.Name));
		return sounds;
	}

	static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

	/// <summary>What the audio source on the object plays now, or null.</summary>
	protected static string Playing(Component on)
	{
		AudioSource source = on.GetComponent<AudioSource>();
		return source != null && source.isPlaying ? source.clip.name : null;
	}

	protected static string Anim(SkeletonAnimation spine) { return spine.AnimationName; }

	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		Object.DontDestroyOnLoad(go);
		return go;
	}

	static GameObject CharacterPrefab()
	{
		GameObject go = Prefab("PlrCharacter_1");
		SkeletonAnimation spine = go.AddComponent<SkeletonAnimation>();
		spine.skeletonDataAsset = Skeleton(CharacterAnims, ("Powerup", 1f, new[] { ("Spawn", 0.3f), ("Throw", 0.6f) }));
		CharacterItem item = go.AddComponent<CharacterItem>();
		Set(item, "spineAnimation", spine);
		Set(item, "audioSource", go.AddComponent<WelrinorAudioSource>());
		Set(item, "aimEffect", Child(go.transform, "AimEffect"));
		GameObject place = Child(go.transform, "PowerupPlace", typeof(BoneFollower), typeof(_TweenPosition));
		Child(place.transform, "Bubble");
		var tween = place.GetComponent<_TweenPosition>();
		FieldInfo curves = typeof(_TweenPosition).GetField("tweenCurves", BindingFlags.Instance | BindingFlags.NonPublic);
		var curve = Array.CreateInstance(curves.FieldType.GetElementType(), 1);
		curve.SetValue(Activator.CreateInstance(curves.FieldType.GetElementType()), 0);
		curves.SetValue(tween, curve);
		Set(tween, "durations", new List<float> { 1f });
		Set(item, "powerupPlace", place.GetComponent<BoneFollower>());
		Set(item, "spawnPowerUpEvent", "Spawn");
		Set(item, "throwPowerUpEvent", "Throw");
		return go;
	}

	static GameObject DragonPrefab(EnemyTheme theme)
	{
		GameObject go = Prefab(theme.ToString());
		go.AddComponent<WelrinorAudioSource>();
		SkeletonAnimation spine = go.AddComponent<SkeletonAnimation>();
		spine.skeletonDataAsset = Skeleton(new[] { "Idle", "Idle_2", "Aim", "Hit", "Die", "Die_Ctd", "Happy", "Continue", "Bubble_Hit", "Bubble_Miss" },
			("Entry", 2.9f, new[] { ("Walk", 0.5f) }), ("Angry", 1f, new[] { ("Smoke", 0.1f), ("Fire", 0.2f), ("Power", 0.5f) }));
		DragonItem dragon = go.AddComponent<DragonItem>();
		dragon.me = theme;
		dragon.startPosition = new Vector3(5, 0, 0);
		dragon.endPosition = new Vector3(3, 0, 0);
		dragon.idleTimeScale = dragon.hitTimeScale = dragon.happyTimeScale = 1f;
		Set(dragon, "spineAnimation", spine);
		Set(dragon, "dragonEffectPoint", go.transform);
		Set(dragon, "dragonSmoke", Child(go.transform, "Smoke"));
		Set(dragon, "dragonFire", Child(go.transform, "Fire"));
		Set(dragon, "rewardPrefab", Prefab("Reward"));
		Set(dragon, "rewardReachTime", 0.5f);
		Set(dragon, "spineEvent1", "Walk");
		Set(dragon, "spineEvent2", "Smoke");
		Set(dragon, "spineEvent3", "Fire");
		Set(dragon, "spineEvent4", "Power");
		return go;
	}

	/// <summary>Registers scene 5 and loads it: the character, the dragon of that theme unless None, the HUD if asked.</summary>
	protected static BaseManager Level(int level, EnemyTheme dragon = EnemyTheme.None, bool hud = false)
	{
		GlobalData.SetCurrentLevel(level);
		BaseManager sounds = Sounds();
		Player.RegisterAsset("Players/PlrCharacter_1", CharacterPrefab());
		if (dragon != EnemyTheme.None)
			Player.RegisterAsset("Enemies/" + dragon, DragonPrefab(dragon));
		Player.RegisterScene(5, () =>
		{
			GameplayController board = new GameObject("Board").AddComponent<GameplayController>();
			board.remainBubbleShoot = 20;
			board.requiredSquirrel = 2;
			board.canon = new GameObject("Canon");
			board.canon.transform.position = new Vector3(0, -4, 0);
			board._loadedBubble = Child(board.canon.transform, "Loaded", typeof(SpriteRenderer)).AddComponent<Bubble>();
			new GameObject("Reporter").AddComponent<GameplayAnimReporter>();
			LevelCharacterManager manager = Asleep<LevelCharacterManager>();
			manager.characterSpawner = new GameObject("CharacterSpawner").AddComponent<CharacterItemSpawner>();
			manager.characterSpawner.me = CharacterTheme.PlrCharacter_1;
			if (dragon != EnemyTheme.None)
			{
				manager.dragonSpawner = new GameObject("DragonSpawner").AddComponent<DragonItemSpawner>();
				manager.dragonSpawner.me = dragon;
			}
			manager.dragonPath = Enumerable.Range(0, 3).Select(i => Child(manager, "Path" + i).transform).ToArray();
			for (int i = 0; i < 3; i++)
				manager.dragonPath[i].position = new Vector3(3 - i, 3, 0);
			manager.waitPointForBird = Child(manager, "Wait").transform;
			manager.waitPointForBird.position = new Vector3(2, 2, 0);
			manager.gameObject.SetActive(true);
			if (hud)
				Hud();
		});
		SceneManager.LoadScene(5);
		Player.Frame();
		Player.Frame();
		return sounds;
	}

	/// <summary>The game loader's flying bird: it flies from (-3, 0) by (0, 0), where it rests, to (3, 0).</summary>
	protected static GameSceneLoader BirdLoader(out FlyingBird bird)
	{
		GameSceneLoader loader = Asleep<GameSceneLoader>();
		Object.DontDestroyOnLoad(loader);
		bird = Child(loader, "Bird").AddComponent<FlyingBird>();
		SWS.splineMove mover = Child(bird, "Mover").AddComponent<SWS.splineMove>();
		mover.waypoints = new[] { -3, 0, 3 }.Select(x => Child(loader, "Point" + x).transform).ToArray();
		for (int i = 0; i < 3; i++)
			mover.waypoints[i].position = new Vector3(i * 3 - 3, 0, 0);
		mover.events = new List<UnityEngine.Events.UnityEvent> { null, new UnityEngine.Events.UnityEvent() };
		mover.events[1].AddListener(bird.ScreenPoint);
		GameObject animal = Child(mover, "Animal", typeof(AnimalItem));
		Child(animal.transform, "Art", typeof(Animator));
		Child(bird, "Burst", typeof(ParticleSystem));
		Set(bird, "myAnimals", new[] { animal.GetComponent<AnimalItem>() });
		Set(bird, "birdMover", mover);
		Set(loader, "bird", bird.gameObject);
		Set(loader, "mapLoaders", new[] { Child(loader, "MapDecoration") });
		Set(loader, "gameLoaders", new[] { Child(loader, "GameDecoration") });
		loader.gameObject.SetActive(true);
		return loader;
	}

	protected static SpeechBubble SpeechBubblePrefab()
	{
		SpeechBubble bubble = Asleep<SpeechBubble>();
		Set(bubble, "tweenMe", bubble.gameObject.AddComponent<TweenMeNonUI>());
		Set(bubble, "emoteRenderer", bubble.gameObject.AddComponent<SpriteRenderer>());
		Set(bubble, "emotesSprites", new[] { new Sprite(), new Sprite() });
		return bubble;
	}

	static GameSceneController Hud()
	{
		GameSceneController hud = Asleep<GameSceneController>();
		hud.WinMenu = new GameObject("Win");
		hud.LoseMenu = new GameObject("Lose");
		hud.ContinueMenu = new GameObject("Continue", typeof(ContinueUI));
		hud.settingButton = new GameObject("Settings", typeof(WelrinorEscapeButton)).GetComponent<Button>();
		foreach (string name in new[] { "scoreObj", "birdCountObj" })
			Set(hud, name, new GameObject(name));
		foreach (string name in new[] { "boostCanvasGroup", "bottomCanvasGroup" })
			Set(hud, name, new GameObject(name).AddComponent<CanvasGroup>());
		foreach (string name in new[] { "hudCanvas", "levelUpButton", "levelupCircle" })
			Set(hud, name, new GameObject(name).AddComponent<Canvas>());
		foreach (string name in new[] { "topPanel", "bottomPanel" })
			Set(hud, name, new GameObject(name).AddComponent<TweenMe>());
		GridLayoutGroup bar = new GameObject("BoosterBar").AddComponent<GridLayoutGroup>();
		for (int i = 0; i < 5; i++)
			Child(bar, "Slot" + i).transform.localPosition = new Vector3(i, 0, 0);
		Set(hud, "boosterBar", bar);
		ProgressBar_Controller lantern = new GameObject("Lantern").AddComponent<ProgressBar_Controller>();
		lantern.fill = lantern.gameObject.AddComponent<Image>();
		Set(hud, "lanternFill", lantern);
		Set(hud, "boostButtons", Enumerable.Range(0, 4).Select(i => new GameObject("Boost" + i, typeof(Image))).ToArray());
		Set(hud, "lockMaterial", new Material());
		hud.gameObject.SetActive(true);
		return hud;
	}
}
