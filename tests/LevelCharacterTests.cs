using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level's player character and dragon, driven by the reporter's events as the board sends them, and their spawners.
/// </summary>
public class LevelCharacterTests : LevelTest
{
	static SkeletonAnimation Spine(Component item) { return item.GetComponent<SkeletonAnimation>(); }

	[Fact]
	public void CharacterEntersIdlesAimsShootsReactsAndWinsOnceWithItsSounds()
	{
		Level(2);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
		SkeletonAnimation spine = Spine(character);
		Assert.False(character.gameObject.activeSelf);
		reporter.GameStarting();
		Player.RunFor(2f);
		Assert.Equal("Entry", Anim(spine));
		Player.RunFor(1f);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });

		reporter.Aim();
		Assert.Equal("Aim", Anim(spine));
		Assert.True(character.transform.Find("AimEffect").gameObject.activeSelf);
		Player.RunFor(1.5f);
		Assert.Equal("sfxCharacter.aim", Playing(character));
		reporter.Throw();
		Assert.Equal("Shoot", Anim(spine));
		Assert.False(character.transform.Find("AimEffect").gameObject.activeSelf);
		Player.RunFor(1.1f);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });
		Assert.Null(Playing(character));

		GameplayController.Instance.remainBubbleShoot = 3;
		reporter.Throw();
		Assert.Equal("Shoot_Tensed", Anim(spine));
		Player.RunFor(1.1f);
		Assert.Equal("Idle_Tensed", Anim(spine));
		reporter.SpecialAnim(SpecialState.BubbleMiss);
		Assert.Equal("Sad_Bubble_Miss", Anim(spine));
		Assert.Equal("sfxCharacter.bubbleMiss", Playing(character));
		Assert.Equal(0.5f, character.GetComponent<AudioSource>().volume);
		reporter.Lose();
		Assert.Equal("Continue", Anim(spine));
		reporter.Continue();
		Assert.Equal("Idle_Tensed", Anim(spine));

		reporter.Win();
		Spine.TrackEntry win = spine.state.GetCurrent(0);
		Assert.Contains(win.Animation.Name, new[] { "Win", "Win_2" });
		Assert.Equal(0.8f, spine.state.TimeScale);
		Assert.StartsWith("ingameEffect.victory", Playing(character));
		Player.RunFor(0.5f);
		reporter.Win();
		reporter.GameOver();
		Player.RunFor(1.5f);
		Assert.Same(win, spine.state.GetCurrent(0));
	}

	[Fact]
	public void CharacterCriesAtGameOverThrowsThePowerUpToTheCannonAndCollectsItsReward()
	{
		Level(2);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		GameplayController board = GameplayController.Instance;
		CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
		SkeletonAnimation spine = Spine(character);
		reporter.GameStarting();
		Player.RunFor(3f);
		Transform place = character.transform.Find("PowerupPlace");
		character.SetPowerupAnim();
		reporter.Aim();
		Assert.Equal("Powerup", Anim(spine));
		Player.RunFor(0.35f);
		Assert.True(place.GetComponent<BoneFollower>().enabled);
		Assert.Same(place.GetChild(0), board._loadedBubble.transform.parent);
		Assert.Equal(11, board._loadedBubble.GetComponent<SpriteRenderer>().sortingOrder);
		Player.RunFor(0.3f);
		Assert.False(place.GetComponent<BoneFollower>().enabled);
		Player.RunFor(0.6f);
		Assert.Same(board.canon.transform, board._loadedBubble.transform.parent);
		Assert.Equal(board.canon.transform.position, place.position);
		Assert.Equal(2, board._loadedBubble.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });

		character.PlayRewardAnimation();
		Assert.Equal("Coin_Anticipate", Anim(spine));
		Player.RunFor(1.1f);
		Assert.Equal("Coin_Collect", Anim(spine));
		Player.RunFor(1f);
		Assert.Equal("Win", Anim(spine));

		reporter.GameOver();
		Assert.Equal("ingameEffect.gameOver", Playing(character));
		Assert.Equal(0.6f, character.GetComponent<AudioSource>().volume);
		Player.RunFor(1.1f);
		Assert.Equal("Transition_Crying", Anim(spine));
		Player.RunFor(1f);
		Assert.Equal("Crying", Anim(spine));
	}

	[Fact]
	public void MinionWalksInPausingOnItsStepIdlesGetsAngryIsHitDiesAndGloatsAtGameOver()
	{
		Level(20, EnemyTheme.Minion_First);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		GameplayController board = GameplayController.Instance;
		DragonItem dragon = LevelCharacterManager.Instance.selectedDragon;
		SkeletonAnimation spine = Spine(dragon);
		reporter.GameStarting();
		Assert.Equal(new Vector3(5, 0, 0), dragon.transform.localPosition);
		Assert.Equal("Entry", Anim(spine));
		Player.RunFor(0.55f);
		Assert.Equal("sfxMinions.entry", Playing(dragon));
		Vector3 paused = dragon.transform.localPosition;
		Player.RunFor(0.25f);
		Assert.Equal(paused, dragon.transform.localPosition);
		Player.RunFor(1.2f);
		Assert.Equal(new Vector3(3, 0, 0), dragon.transform.localPosition);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });
		reporter.Aim();
		Assert.Equal("Aim", Anim(spine));

		reporter.SpecialAnim(SpecialState.AngryBoss);
		Assert.False(board.IsGameTouchActive);
		Assert.Equal("Angry", Anim(spine));
		Player.RunFor(0.25f);
		Assert.True(dragon.transform.Find("Smoke").gameObject.activeSelf && dragon.transform.Find("Fire").gameObject.activeSelf);
		Player.RunFor(0.3f);
		Assert.True(board.IsGameTouchActive);
		Assert.Equal("sfxMinions.extra2", Playing(dragon));
		Player.RunFor(0.5f);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });
		Assert.False(dragon.transform.Find("Smoke").gameObject.activeSelf);

		reporter.BirdLanded();
		Assert.Equal("Hit", Anim(spine));
		Assert.Equal("sfxMinions.hit", Playing(dragon));
		Assert.Equal("Happy_Enemy_Hit", Anim(Spine(LevelCharacterManager.Instance.selectedCharacter)));
		Player.RunFor(1.1f);
		Assert.Contains(Anim(spine), new[] { "Idle", "Idle_2" });
		reporter.BirdLanded();
		Assert.Equal("Die", Anim(spine));
		Assert.Equal("sfxMinions.die", Playing(dragon));
		Player.RunFor(1.1f);
		Assert.True(board.isBossDeathAnimationStart);
		Assert.Equal("Die", Anim(spine));

		reporter.Lose();
		Assert.Equal("Continue", Anim(spine));
		Assert.Equal("sfxMinions.gContinue", Playing(dragon));
		reporter.GameOver();
		Assert.Equal("Happy", Anim(spine));
		Player.RunFor(1.5f);
		Assert.Null(Playing(dragon));
		Player.RunFor(1f);
		Assert.Equal("sfxMinions.win", Playing(dragon));
	}

	[Fact]
	public void OnADoubleBossLevelTheMiniBossReentersAndTheBeatenBossSendsItsGemsToTheCharacter()
	{
		Level(100, EnemyTheme.MiniBoss);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		reporter.GameStarting();
		Player.RunFor(2f);
		reporter.BirdLanded();
		reporter.BirdLanded();
		Assert.Equal("Entry", Anim(Spine(LevelCharacterManager.Instance.selectedDragon)));

		LevelPlayerPrefs.SetUnlock(100);
		Level(100, EnemyTheme.Boss);
		reporter = GameplayAnimReporter.Instance;
		DragonItem boss = LevelCharacterManager.Instance.selectedDragon;
		CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
		reporter.GameStarting();
		Player.RunFor(2f);
		reporter.BirdLanded();
		Player.RunFor(1.1f);
		int gems = ItemManager.Gems;
		reporter.BirdLanded();
		Player.RunFor(1.2f);
		Assert.Equal("Die_Ctd", Anim(Spine(boss)));
		Player.RunFor(0.4f);
		Assert.Equal("Aim", Anim(Spine(character)));
		Player.RunFor(1.5f);
		Assert.Equal(gems + 25, ItemManager.Gems);
		Assert.Equal("Coin_Anticipate", Anim(Spine(character)));
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name == "sfxReward.coinAdded");
		Assert.True(GameplayController.Instance.isBossDeathAnimationStart);
	}

	[Fact]
	public void SpawnersPlaceTheChosenCharacterAndDragonOnceAndTheCryingFaceShowsTheCharacter()
	{
		Level(40, EnemyTheme.Minion_Second);
		LevelCharacterManager manager = LevelCharacterManager.Instance;
		Assert.Same(manager.characterSpawner.transform, manager.selectedCharacter.transform.parent);
		Assert.Equal(CharacterTheme.PlrCharacter_1, manager.selectedCharacter.me);
		Assert.Single(manager.selectedCharacter.GetComponents<CharacterItem>());
		Assert.Same(manager.selectedCharacter, manager.characterSpawner.Spawn());
		Assert.Same(manager.dragonSpawner.transform, manager.selectedDragon.transform.parent);
		Assert.Equal(EnemyTheme.Minion_Second, manager.selectedDragon.me);
		Assert.Same(manager.selectedDragon, manager.dragonSpawner.Spawn());

		SpriteLoader sprites = Make<SpriteLoader>();
		sprites.characterCryingIcons = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		CharacterCryingFace face = Asleep<CharacterCryingFace>();
		face.gameObject.AddComponent<Image>();
		face.gameObject.SetActive(true);
		Assert.Same(sprites.characterCryingIcons[1], face.GetComponent<Image>().sprite);

		manager.dragonSpawner.Free();
		Player.Frame();
		Assert.NotSame(manager.selectedDragon, manager.dragonSpawner.Spawn());
	}
}
