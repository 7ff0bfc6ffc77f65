using System.Linq;
using Spine.Unity;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The birds freed from the board's bubbles, the bird that flies over the level, the game loader that shows it and
/// the animal that walks across the scene.
/// </summary>
public class LevelBirdTests : LevelTest
{
	/// <summary>A freed bird, made as the board makes it: it lands in (1.5..2.5, -2.5..-1.5) and roams there.</summary>
	static BabyBirdController Bird(bool flyAway = false)
	{
		BabyBirdController bird = Asleep<BabyBirdController>();
		bird.audioSource = bird.gameObject.AddComponent<WelrinorAudioSource>();
		Image area = new GameObject("Area").AddComponent<Image>();
		area.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
		area.transform.position = new Vector3(2, -2, 0);
		bird.landingAreas = new[] { area };
		bird.flyAwayBirdScreenOutPoint = new[] { new GameObject("Out").transform };
		bird.flyAwayBirdScreenOutPoint[0].position = new Vector3(10, 5, 0);
		Set(bird, "walkArea", new Vector4(1.5f, 2.5f, -2.5f, -1.5f));
		Set(bird, "flyCurve", AnimationCurve.Linear(0, 0, 1, 1));
		Set(bird, "speechBubblePrefab", SpeechBubblePrefab());
		BabyBirdItem child = Asleep<BabyBirdItem>();
		child.gameObject.AddComponent<Animator>();
		child.flyAwayBird = flyAway;
		child.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(
			new[] { "Happy_Rescued", "Idle", "Idle_2", "Walk", "Continue", "Win", "GameOver" }, ("Transition", 0.5f, new (string, float)[0]));
		bird.InitializeForLevel(child);
		bird.gameObject.SetActive(true);
		return bird;
	}

	static string Anim(BabyBirdController bird) { return Anim(bird.GetComponentInChildren<SkeletonAnimation>()); }

	[Fact]
	public void LandingBirdFliesLandsRoamsAndReactsToTheGame()
	{
		Level(2);
		BabyBirdController bird = Bird();
		Player.Frame();
		Assert.Equal("sfxRescueBirds.release", Playing(bird));
		Player.RunFor(0.2f);
		Assert.Equal("sfxRescueBirds.flying0", Playing(bird));
		Player.RunFor(5f);
		Assert.Equal(1, GameplayAnimReporter.Instance.birdLanded);
		Assert.InRange(bird.transform.position.x, 1.5f, 2.5f);
		Assert.InRange(bird.transform.position.y, -2.5f, -1.5f);
		Assert.Equal(bird.transform.position.y, bird.transform.position.z);
		Assert.Contains(Anim(bird), new[] { "Idle", "Idle_2", "Walk" });
		Assert.True(Player.RunUntil(() => Anim(bird) == "Walk", 10f));
		Vector3 from = bird.transform.position;
		Player.RunFor(0.2f);
		Assert.NotEqual(from, bird.transform.position);
		Assert.True(Player.RunUntil(() => Anim(bird) != "Walk", 10f));

		GameplayAnimReporter.Instance.SpecialAnim(SpecialState.BeforeBurst);
		Assert.Equal("Happy_Rescued", Anim(bird));
		Player.RunFor(1.1f);
		Assert.Contains(Anim(bird), new[] { "Idle", "Idle_2" });
		GameplayAnimReporter.Instance.Lose();
		Assert.Equal("Continue", Anim(bird));
		GameplayAnimReporter.Instance.GameOver();
		Player.RunFor(2.1f);
		Assert.Equal("GameOver", Anim(bird));
	}

	[Fact]
	public void FlyAwayBirdCountsAsLandedAtOnceAndGoesAndAttackingBirdsStrikeOneAtATime()
	{
		Level(20, EnemyTheme.Minion_First);
		GlobalData.SetCurrentLevel(21);
		BabyBirdController away = Bird(true);
		Player.RunFor(0.2f);
		Assert.Equal(1, GameplayAnimReporter.Instance.birdLanded);
		Player.RunFor(2.1f);
		Assert.True(away == null);

		GlobalData.SetCurrentLevel(20);
		BabyBirdController.IsBirdAttacking = false;
		RescueBirdStateController rescue = Make<RescueBirdStateController>();
		BabyBirdController[] birds = { Bird(), Bird() };
		Player.Frame();
		foreach (BabyBirdController bird in birds)
			rescue.AddReleasedBird(bird);
		Assert.True(Player.RunUntil(() => BabyBirdController.IsBirdAttacking, 3f));
		Player.RunFor(0.4f);
		BabyBirdController first = birds.Single(b => b.GetComponentInChildren<Animator>().GetBool("Attack"));
		Assert.Equal(new Vector3(2, 3, 0), first.transform.position);
		Player.RunFor(0.6f);
		Assert.Equal(2, GameplayAnimReporter.Instance.birdLanded);
		Player.RunFor(1.2f);
		Assert.All(birds, b => Assert.True(b.GetComponentInChildren<Animator>().GetBool("Attack")));
		Assert.True(Vector3.Distance(new Vector3(1.5f, 3.5f, 0), first.transform.position) < 0.01f);
		Player.RunFor(2f);
		Assert.True(first == null);
		Assert.Equal(3, GameplayAnimReporter.Instance.birdLanded);
	}

	[Fact]
	public void FlyingBirdShowsByChanceRestsAtWaypointsAndBurstsWhenHitAndTheLoaderSwitchesDecorations()
	{
		AppConfig.BIRD_SHOW_PERCENTAGE = 100;
		GameSceneLoader loader = BirdLoader(out FlyingBird bird);
		Transform mover = bird.transform.GetChild(0);
		Level(6);
		Assert.False(bird.gameObject.activeSelf);
		Player.RunFor(0.25f);
		Assert.True(bird.gameObject.activeSelf);
		Assert.True(Get<GameObject[]>(loader, "gameLoaders")[0].activeSelf);
		Assert.False(Get<GameObject[]>(loader, "mapLoaders")[0].activeSelf);
		Player.RunFor(3f);
		Vector3 resting = mover.position;
		Assert.Equal(Vector3.zero, resting);
		Player.RunFor(14f);
		Assert.Equal(resting, mover.position);
		Player.RunFor(6.5f);
		Assert.NotEqual(resting, mover.position);

		Assert.False(bird.IsHitByBubble(mover.position + new Vector3(0.4f, 0, 0)));
		Assert.True(bird.IsHitByBubble(mover.position + new Vector3(0.2f, 0, 0)));
		int gems = ItemManager.Gems;
		bird.ShowBirdBrust();
		Assert.False(bird.IsHitByBubble(mover.position));
		resting = mover.position;
		Assert.True(bird.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "ingameEffect.minusBubbleSound");
		Player.RunFor(0.8f);
		Assert.Equal(resting, mover.position);
		Assert.False(bird.gameObject.activeSelf);
		Assert.True(loader.IsBirdHit(6));
		Assert.Equal(gems + AppConfig.BIRD_KILL_GOLD_FIRST_TIME, ItemManager.Gems);

		SceneManager.LoadScene(5);
		Player.RunFor(0.3f);
		Assert.False(bird.gameObject.activeSelf);
		GlobalData.SetCurrentLevel(7);
		WelrinorSetting.Instance.userSetting.animalOn = false;
		SceneManager.LoadScene(5);
		Player.RunFor(0.3f);
		Assert.False(bird.gameObject.activeSelf);

		SceneManager.LoadScene(Constants.Levels.MAP);
		Player.RunFor(0.3f);
		Assert.True(Get<GameObject[]>(loader, "mapLoaders")[0].activeSelf);
		Assert.False(Get<GameObject[]>(loader, "gameLoaders")[0].activeSelf);
	}

	[Fact]
	public void BirdHitsSavedBeforeARestartAreStillKnownAndKeptByTheNextHit()
	{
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
		Assert.True(loader.IsBirdHit(4));
	}

	[Fact]
	public void AnimalWalkWalksTheLevelsAnimalNowAndThenUntilGameOver()
	{
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		GlobalData.SetCurrentLevel(3);
		AnimalWalk walk = Asleep<AnimalWalk>();
		splineMove mover = Child(walk, "Mover").AddComponent<splineMove>();
		mover.waypoints = new[] { Child(walk, "Start").transform, Child(walk, "End").transform };
		mover.waypoints[1].position = new Vector3(10, 0, 0);
		mover.speed = 1f;
		foreach (Animals animal in new[] { Animals.Bg_Creature_1, Animals.Bg_Creature_2, Animals.Bg_Creature_3 })
		{
			GameObject go = Child(mover, animal.ToString(), typeof(AnimalAnimator));
			go.GetComponent<AnimalAnimator>().me = animal;
			Child(go.transform, "Art", typeof(Animator));
		}
		walk.gameObject.SetActive(true);
		Assert.Equal(Animals.Bg_Creature_2, walk.animal.me);
		Assert.All(walk.myAnimals, a => Assert.False(a.gameObject.activeSelf));
		Player.RunFor(12.1f);
		Assert.True(walk.animal.gameObject.activeSelf);
		Assert.True(walk.animal.GetComponentInChildren<Animator>().enabled);
		bool straight = !mover.reverse;
		Assert.Equal(straight ? 180f : 0f, mover.transform.eulerAngles.y);
		Assert.InRange(mover.transform.position.x, straight ? 0.01f : 4.8f, straight ? 5.2f : 9.99f);
		walk.RightCorner();
		Assert.Equal(!straight, mover.gameObject.activeSelf);
		walk.LeftCorner();
		Assert.Equal(straight, mover.gameObject.activeSelf);
		mover.gameObject.SetActive(true);
		Player.RunFor(10f);
		Vector3 end = mover.transform.position;
		Assert.Equal(straight ? 10f : 0f, end.x, 3);
		Assert.True(Player.RunUntil(() => mover.transform.position != end, 61f));

		walk.GameOver();
		Player.RunFor(11f);
		end = mover.transform.position;
		Player.RunFor(61f);
		Assert.Equal(end, mover.transform.position);

		WelrinorSetting.Instance.userSetting.animalOn = false;
		walk.gameObject.SetActive(false);
		walk.gameObject.SetActive(true);
		Assert.False(walk.gameObject.activeSelf);
	}
}
