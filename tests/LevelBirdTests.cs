/*
 * Tests the rescued baby birds, the flying bird shown by the game scene loader, and the walking
 * background animal, each built by hand on top of the level scene that LevelTest registers. Bird
 * wires a BabyBirdController the way the board would. It gets audio, one landing area, a walk
 * rectangle and a child BabyBirdItem with a spine skeleton, then InitializeForLevel runs and the
 * controller is activated. Each test then advances the player's clock with RunFor or RunUntil. It
 * checks spine animation names, clip names, positions, the reporter's birdLanded counter and the
 * loader's saved hits.
 */
using System.Linq;
using Spine.Unity;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The birds freed from the board, the bird flying over the level with the loader that shows it, the walking animal.
/// </summary>
public class LevelBirdTests : LevelTest
{
	/// <summary>A freed bird as the board makes it; a landing one lands and roams in (1.5..2.5, -2.5..-1.5).</summary>
	static BabyBirdController Bird(bool flyAway = false)
	{
		BabyBirdController bird = Asleep<BabyBirdController>();
		bird.audioSource = bird.gameObject.AddComponent<WelrinorAudioSource>();
		// The area is an Image so that it has a RectTransform. Its 1 by 1 size centred on (2, -2)
		// spans x 1.5..2.5 and y -2.5..-1.5, the same rectangle as walkArea below.
		bird.landingAreas = new[] { new GameObject("Area").AddComponent<Image>() };
		bird.landingAreas[0].GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
		bird.landingAreas[0].transform.position = new Vector3(2, -2, 0);
		bird.flyAwayBirdScreenOutPoint = new[] { new GameObject("Out").transform };
		// The walkArea vector packs x min, x max, y min and y max, in that order.
		Set(bird, "walkArea", new Vector4(1.5f, 2.5f, -2.5f, -1.5f), "flyCurve", AnimationCurve.Linear(0, 0, 1, 1), "speechBubblePrefab", SpeechBubblePrefab());
		BabyBirdItem child = Asleep<BabyBirdItem>();
		// The fly-away flag is set on the child item, not on the controller, and it is read
		// through InitializeForLevel below.
		child.flyAwayBird = flyAway;
		child.gameObject.AddComponent<Animator>();
		// Each plain name becomes a one-second animation, and Transition lasts half a second with
		// no events.
		child.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(
			new[] { "Happy_Rescued", "Idle", "Idle_2", "Walk", "Continue", "GameOver" }, ("Transition", 0.5f, new (string, float)[0]));
		bird.InitializeForLevel(child);
		// The controller is activated only after every field and its child item are in place.
		bird.gameObject.SetActive(true);
		return bird;
	}

	[Fact]
	public void LandingBirdFliesLandsRoamsAndReactsToTheGame()
	{
		Level(2);
		BabyBirdController bird = Bird();
		Player.Frame();
		Assert.Equal("sfxRescueBirds.release", Playing(bird));
		// 5.2 s covers the flight. After it, one landing is counted and the bird's y lies inside
		// the walk rectangle.
		Player.RunFor(5.2f);
		Assert.Equal(1, GameplayAnimReporter.Instance.birdLanded);
		Assert.InRange(bird.transform.position.y, -2.5f, -1.5f);
		Assert.True(Player.RunUntil(() => Anim(bird) == "Walk", 10f));
		// A position change while Walk plays shows that the bird roams rather than just animating
		// in place.
		Vector3 from = bird.transform.position;
		Player.RunFor(0.2f);
		Assert.NotEqual(from, bird.transform.position);

		// BeforeBurst and Lose switch the animation at once, but GameOver's animation only shows
		// after a delay, so it is checked 2.1 s later.
		GameplayAnimReporter.Instance.SpecialAnim(SpecialState.BeforeBurst);
		Assert.Equal("Happy_Rescued", Anim(bird));
		GameplayAnimReporter.Instance.Lose();
		Assert.Equal("Continue", Anim(bird));
		GameplayAnimReporter.Instance.GameOver();
		Player.RunFor(2.1f);
		Assert.Equal("GameOver", Anim(bird));
	}

	[Fact]
	public void FlyAwayBirdCountsAsLandedAtOnceAndAttackingBirdsStrikeOneAtATime()
	{
		Level(20, EnemyTheme.Minion_First);
		GlobalData.SetCurrentLevel(21);
		BabyBirdController away = Bird(true);
		Player.RunFor(0.2f);
		// A fly-away bird is counted as landed within 0.2 s. By 2.3 s it is destroyed, so Unity's
		// overloaded == null check is true.
		Assert.Equal(1, GameplayAnimReporter.Instance.birdLanded);
		Player.RunFor(2.1f);
		Assert.True(away == null);

		// The test goes back to level 20 and clears the static attack flag so that the attack
		// sequence starts fresh.
		GlobalData.SetCurrentLevel(20);
		BabyBirdController.IsBirdAttacking = false;
		RescueBirdStateController rescue = Make<RescueBirdStateController>();
		BabyBirdController[] birds = { Bird(), Bird() };
		Player.Frame();
		rescue.AddReleasedBird(birds[0]);
		rescue.AddReleasedBird(birds[1]);
		Assert.True(Player.RunUntil(() => BabyBirdController.IsBirdAttacking, 3f));
		Player.RunFor(0.4f);
		// Exactly one Animator has Attack set at this point. That bird sits at (2, 3, 0), the
		// second point of the dragon path that Level builds.
		BabyBirdController first = birds.Single(b => b.GetComponentInChildren<Animator>().GetBool("Attack"));
		Assert.Equal(new Vector3(2, 3, 0), first.transform.position);
		Player.RunFor(1.8f);
		Assert.All(birds, b => Assert.True(b.GetComponentInChildren<Animator>().GetBool("Attack")));
		Player.RunFor(2f);
		// The count was 1 after the fly-away bird and has reached 3 by the time the first attacker
		// is gone.
		Assert.True(first == null && GameplayAnimReporter.Instance.birdLanded == 3);
	}

	[Fact]
	public void FlyingBirdShowsByChanceRestsAtWaypointsBurstsWhenHitAndTheLoaderSwitchesDecorations()
	{
		// A show chance of 100 makes the bird appear every time, and Dispose puts the old value
		// back.
		AppConfig.BIRD_SHOW_PERCENTAGE = 100;
		// The loader is built before Level, and BirdLoader keeps it across scene loads, so the
		// bird is there when scene 5 loads.
		GameSceneLoader loader = BirdLoader(out FlyingBird bird);
		Transform mover = bird.transform.GetChild(0);
		Animator animator = mover.GetComponentInChildren<Animator>(true);
		Level(6);
		Player.RunFor(0.25f);
		Assert.True(bird.gameObject.activeSelf && Get<GameObject[]>(loader, "gameLoaders")[0].activeSelf);
		Assert.Equal("Flying", animator.playingState);
		// After 17 s the mover rests exactly on the middle waypoint (0, 0) in Idle. After 6.5 s
		// more it has left it and is Flying again.
		Player.RunFor(17f);
		Assert.Equal(Vector3.zero, mover.position);
		Assert.Equal("Idle", animator.playingState);
		Player.RunFor(6.5f);
		Assert.NotEqual(Vector3.zero, mover.position);
		Assert.Equal("Flying", animator.playingState);

		// The hit test accepts a point 0.2 units from the mover and rejects one 0.4 units away.
		Assert.False(bird.IsHitByBubble(mover.position + new Vector3(0.4f, 0, 0)));
		Assert.True(bird.IsHitByBubble(mover.position + new Vector3(0.2f, 0, 0)));
		int gems = ItemManager.Gems;
		// Bursting plays the particle system and Hit at once. After 0.8 s the bird is hidden,
		// level 6 is recorded as hit and the first-time gem reward has been added.
		bird.ShowBirdBrust();
		Assert.True(bird.GetComponentInChildren<ParticleSystem>().isPlaying && animator.playingState == "Hit");
		Player.RunFor(0.8f);
		Assert.True(!bird.gameObject.activeSelf && loader.IsBirdHit(6));
		Assert.Equal(gems + AppConfig.BIRD_KILL_GOLD_FIRST_TIME, ItemManager.Gems);
		// Level 6 is reloaded with animals on, since it is already hit, and level 7 with animals
		// off. In both cases the bird must stay hidden.
		foreach (int level in new[] { 6, 7 })
		{
			GlobalData.SetCurrentLevel(level);
			WelrinorSetting.Instance.userSetting.animalOn = level == 6;
			SceneManager.LoadScene(5);
			Player.RunFor(0.3f);
			Assert.False(bird.gameObject.activeSelf);
		}
		// Loading the map swaps the loader's decorations, turning map loaders on and game loaders
		// off.
		SceneManager.LoadScene(Constants.Levels.MAP);
		Player.RunFor(0.3f);
		Assert.True(Get<GameObject[]>(loader, "mapLoaders")[0].activeSelf && !Get<GameObject[]>(loader, "gameLoaders")[0].activeSelf);
	}

	[Fact]
	public void BirdHitsSavedBeforeARestartAreStillKnownAndKeptByTheNextHit()
	{
		// Each pass quits, resets the player onto the same persistent data path and builds a new
		// loader, so hits must come back from saved data.
		string save = Application.persistentDataPath;
		GameSceneLoader loader = BirdLoader(out _);
		Player.Frame();
		loader.BirdHit(3);
		for (int level = 4; level <= 5; level++)
		{
			Player.Quit();
			Player.Reset(save);
			loader = BirdLoader(out _);
			Player.Frame();
			Assert.True(loader.IsBirdHit(3));
			loader.BirdHit(level);
		}
		// Level 4 is still known after level 5 is hit, so a new hit adds to the saved ones instead
		// of replacing them.
		Assert.True(loader.IsBirdHit(4));
	}

	[Fact]
	public void AnimalWalkWalksTheLevelsAnimalNowAndThenUntilGameOver()
	{
		// On level 3 the walker picks Bg_Creature_2 of the two animals and keeps it hidden at
		// first.
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		GlobalData.SetCurrentLevel(3);
		AnimalWalk walk = Asleep<AnimalWalk>();
		splineMove mover = Child(walk, "Mover").AddComponent<splineMove>();
		mover.waypoints = new[] { Point(walk, 0, 0), Point(walk, 10, 0) };
		mover.speed = 1f;
		foreach (Animals animal in new[] { Animals.Bg_Creature_1, Animals.Bg_Creature_2 })
			Child(mover, animal.ToString(), typeof(Animator)).AddComponent<AnimalAnimator>().me = animal;
		walk.gameObject.SetActive(true);
		Assert.True(walk.animal.me == Animals.Bg_Creature_2 && !walk.animal.gameObject.activeSelf);
		// After 12.1 s the animal shows with its Animator enabled. The later checks depend on
		// mover.reverse: a forward walk faces y 180 and a reverse one y 0.
		Player.RunFor(12.1f);
		Assert.True(walk.animal.gameObject.activeSelf && walk.animal.GetComponentInChildren<Animator>().enabled);
		bool straight = !mover.reverse;
		Assert.Equal(straight ? 180f : 0f, mover.transform.eulerAngles.y);
		// RightCorner hides the mover only on a reverse walk, so the test reactivates it before
		// going on.
		walk.RightCorner();
		Assert.Equal(!straight, mover.gameObject.activeSelf);
		mover.gameObject.SetActive(true);
		// At speed 1, 10 s covers the 10 units between the waypoints, ending at x 10 going forward
		// or x 0 in reverse. A new walk must start within 61 s.
		Player.RunFor(10f);
		Vector3 end = mover.transform.position;
		Assert.Equal(straight ? 10f : 0f, end.x, 3);
		Assert.True(Player.RunUntil(() => mover.transform.position != end, 61f));

		// After GameOver, 11 s lets any current walk finish, and then 61 s more must bring no
		// movement.
		walk.GameOver();
		Player.RunFor(11f);
		end = mover.transform.position;
		Player.RunFor(61f);
		Assert.Equal(end, mover.transform.position);
	}
}
