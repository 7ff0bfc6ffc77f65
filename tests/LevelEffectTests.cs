/*
 * Tests the map gate, with its wall and opening sequence, and a run of small level effects: frost
 * bubble, pre-level helper icon, speech bubble, splash bottle, enemy button, light bulbs, particle
 * path and environment effects. It also checks two id helpers for boosts and bubbles. Each object
 * is made by hand with only the children and fields it reads. Fields are set before activation
 * where the component needs them. The player's clock is then advanced to reach each timed step.
 */
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The map's gates and the level's small effects.
/// </summary>
public class LevelEffectTests : LevelTest
{
	/// <summary>
	/// Builds a gate whose Banner holds a TextMeshPro Board with Lock, Text and ComingSoon
	/// children, then gives it index 0 once those children exist.
	/// </summary>
	static GateItem Gate()
	{
		GateItem gate = Make<GateItem>();
		Transform board = Child(Child(gate, "Banner").transform, "Board", typeof(TextMeshPro)).transform;
		Child(board, "Lock");
		Child(board, "Text");
		Child(board, "ComingSoon");
		gate.SetMyIndex(0);
		return gate;
	}

	[Fact]
	public void GateShowsItsLockAndWallRefreshesWhenTheTopLevelRisesAndOpensWhenUnlocking()
	{
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		// The wall starts inactive and reaches the gate through SpriteLoader.effects.gateWall. It
		// carries a Door with an Animator and an event listener, and a Light with its own
		// Animator.
		GameObject wall = new GameObject("Wall");
		wall.SetActive(false);
		Child(Child(wall.transform, "Door", typeof(Animator), typeof(AnimationEventListener)).transform, "Light", typeof(Animator));
		Make<SpriteLoader>().effects.gateWall = wall;
		LevelPlayerPrefs.SetUnlock(5);
		TextMeshPro banner = Gate().GetComponentInChildren<TextMeshPro>();
		Assert.Equal("Finish 20 levels to unlock", banner.text);
		// With the top level at 5, gate 0 asks for 20 finished levels, and exactly one listener
		// ends up under the gate's root, so the wall is added once.
		Assert.Single(banner.transform.root.GetComponentsInChildren<AnimationEventListener>());
		// The text is blanked and the top level raised to 10, so the check shows the banner is
		// written again when the top level rises.
		banner.text = "";
		LevelPlayerPrefs.SetUnlock(10);
		Assert.Equal("Finish 20 levels to unlock", banner.text);

		// Marking 21 as newly unlocked makes a fresh gate turn touch scrolling off and set
		// openGate after about a second. On the door's animation event the gate hides and
		// scrolling comes back on.
		LevelSelectController.NewUnlockedLevel = 21;
		LevelPlayerPrefs.SetUnlock(21);
		GateItem gate = Gate();
		Assert.False(TouchScroller.Enabled);
		Player.RunFor(1.1f);
		Assert.True(gate.GetComponentsInChildren<Animator>()[0].GetBool("openGate"));
		gate.GetComponentInChildren<AnimationEventListener>().AnimationEvent(0);
		Assert.False(gate.gameObject.activeSelf);
		Assert.True(TouchScroller.Enabled);

		GateOpening opening = Asleep<GateOpening>();
		opening.gameObject.AddComponent<Animator>();
		opening.lightSpawner = Child(opening, "Lights").AddComponent<PrefabSpawner>();
		opening.childSpawner = Child(opening, "Children").AddComponent<PrefabSpawner>();
		// Both spawners share one prefab, so only child counts tell them apart. Lights appear by
		// 2.1 s, the animator and unlock sound by 3.3 s, and the children by 5.3 s.
		opening.lightSpawner.prefab = opening.childSpawner.prefab = new GameObject("Spawned");
		opening.unlock = opening.gameObject.AddComponent<WelrinorAudioSource>();
		opening.unlock.GetComponent<AudioSource>().clip = AudioClip.Create("unlock", 44100, 1, 44100, false);
		opening.gameObject.SetActive(true);
		Player.RunFor(2.1f);
		Assert.Equal(1, opening.lightSpawner.transform.childCount);
		Player.RunFor(1.2f);
		Assert.True(opening.GetComponent<Animator>().enabled);
		Assert.Equal("unlock", Playing(opening));
		Player.RunFor(2f);
		Assert.Equal(1, opening.childSpawner.transform.childCount);
	}

	[Fact]
	public void FrostBubbleHelperSpeechBottleEnemyButtonLightsPathAndEnvironmentEffects()
	{
		// A camera tagged MainCamera is created before the effects that follow.
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		FrostBubble frost = Child(new GameObject("Board").transform, "Frost", typeof(Animator), typeof(FrostBubble)).GetComponent<FrostBubble>();
		Set(frost, "animator", frost.GetComponent<Animator>(), "flyCurve", AnimationCurve.Linear(0, 0, 1, 1));
		// UnFreeze sets Die at once, detaches the bubble from the board by 0.6 s, and destroys it
		// within 5 s more.
		frost.UnFreeze();
		Assert.True(frost.GetComponent<Animator>().GetBool("Die"));
		Player.RunFor(0.6f);
		Assert.Null(frost.transform.parent);
		Assert.True(Player.RunUntil(() => frost == null, 5f));

		SpriteLoader sprites = Make<SpriteLoader>();
		sprites.boostIcons = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
		PreLevelHelperEffect helper = Asleep<PreLevelHelperEffect>();
		Set(helper, "spriteRenderer", helper.gameObject.AddComponent<SpriteRenderer>());
		// The helper takes its sprite from boostIcons, indexed by the boost's enum value, and is
		// destroyed by 1.1 s.
		helper.Show(BoostType.Fireball);
		Assert.Same(sprites.boostIcons[(int)BoostType.Fireball], helper.GetComponent<SpriteRenderer>().sprite);
		SpeechBubble speech = Object.Instantiate(SpeechBubblePrefab());
		speech.Show();
		Player.RunFor(1.1f);
		Assert.True(helper == null);
		// The speech bubble is at full scale after 1.1 s and hidden by 1.6 s.
		Assert.Equal(Vector3.one, speech.transform.localScale);
		Player.RunFor(0.5f);
		Assert.False(speech.gameObject.activeSelf);
		SplashBottle bottle = Make<SplashBottle>();
		Sprite[] fills = sprites.boostIcons.Take(5).ToArray();
		Set(bottle, "sprites", fills, "splash", bottle.gameObject.AddComponent<Image>());
		// With five fill sprites, 60 of 100 picks sprite 2, and a full 10 of 10 picks the last
		// one, sprite 4.
		bottle.UpdateSplashFill(60, 100);
		Assert.Same(fills[2], bottle.GetComponent<Image>().sprite);
		bottle.UpdateSplashFill(10, 10);
		Assert.Same(fills[4], bottle.GetComponent<Image>().sprite);

		EnemyButtonUI enemy = Asleep<EnemyButtonUI>();
		SkeletonAnimation spine = enemy.gameObject.AddComponent<SkeletonAnimation>();
		// Loop A lasts 1 s with a Smoke event at 0.5 s, which matches the inactive Smoke effect
		// child.
		spine.skeletonDataAsset = Skeleton(new[] { "B", "Die" }, ("A", 1f, new[] { ("Smoke", 0.5f) }));
		GameObject smoke = Child(enemy, "Smoke");
		smoke.SetActive(false);
		Set(enemy, "spineAnimation", spine, "useFixedLoopAnimationArray", true, "animations", new[] { "A", "B" }, "dieAnimation", "Die",
			"effectPrefabs", new[] { smoke });
		enemy.gameObject.SetActive(true);
		// Initialized(true) switches to Die. Initialized(false) with A playing moves on to B after
		// one second and shows the smoke. A later Initialized(true) goes back to Die.
		enemy.Initialized(true);
		Player.RunFor(1.1f);
		Assert.Equal("Die", Anim(spine));
		enemy.Initialized(false);
		spine.AnimationName = "A";
		Player.RunFor(1.1f);
		Assert.True(smoke.activeSelf);
		Assert.Equal("B", Anim(spine));
		enemy.Initialized(true);
		Player.RunFor(1.1f);
		Assert.Equal("Die", Anim(spine));

		Ash_LightEffect lights = Asleep<Ash_LightEffect>();
		GameObject[] bulbs = Enumerable.Range(0, 3).Select(i => Child(lights, "Bulb")).ToArray();
		lights.gameObject.SetActive(true);
		Player.RunFor(1.05f);
		// Of the three bulbs, the outer two are on and the middle one off after 1.05 s.
		Assert.Equal(new[] { true, false, true }, bulbs.Select(b => b.activeSelf));
		Ash_PathToVGraph path = Make<Ash_PathToVGraph>();
		Child(path, "Trail").SetActive(false);
		path.particleSys = new[] { Child(path, "Particles").AddComponent<ParticleSystem>() };
		Set(path, "travelSpeed", 2f);
		// The path's legs are 3 and 4 units, 7 in all. At travelSpeed 2 that takes 3.5 s, which
		// becomes the particle lifetime.
		path.StartFollowingPath(new[] { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 4, 0) }, lights.transform, 0.5f);
		Assert.Equal(3.5f, path.particleSys[0].startLifetime);
		// The x velocity keys are 0, 1, 1, 0, 0 at five distinct times, so there is x motion only
		// along the first leg, which runs along x.
		Assert.Equal(new[] { 0f, 1f, 1f, 0f, 0f }, path.particleSys[0].velocityOverLifetime.x.curve.keys.Select(k => k.value));
		Assert.Equal(5, path.particleSys[0].velocityOverLifetime.x.curve.keys.Select(k => k.time).Distinct().Count());
		// The inactive Trail child is turned on by StartFollowingPath and is off again by 0.6 s.
		Assert.True(path.transform.GetChild(0).gameObject.activeSelf);
		Player.RunFor(0.6f);
		Assert.False(path.transform.GetChild(0).gameObject.activeSelf);

		EnvironmentEffects environment = Make<EnvironmentEffects>();
		environment.effects = new[] { EnvironmentEffects.EffectName.RAIN, EnvironmentEffects.EffectName.SNOW }
			.Select(name => new EnvironmentEffects.Effect { name = name, obj = Child(environment, name.ToString()) }).ToArray();
		environment.ShowEffect(EnvironmentEffects.EffectName.SNOW);
		// Only the requested effect stays active.
		Assert.Equal(new[] { false, true }, environment.effects.Select(e => e.obj.activeSelf));
		// Bomb maps to bubble id 20 and Snake to 24, while Arrow gives -1. Of ids 1 to 13, only
		// 11, 12 and 13 are bonus bubbles.
		Assert.Equal(new[] { 20, 24, -1 }, new[] { BoostType.Bomb, BoostType.Snake, BoostType.Arrow }.Select(b => b.GetBoostBubbleId()));
		Assert.Equal(new[] { 11, 12, 13 }, Enumerable.Range(1, 13).Where(BubbleSpecialIds.IsBonusBubble));
	}
}
