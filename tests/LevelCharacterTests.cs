/*
 * Drives the level's selected character and dragon through GameplayAnimReporter calls, as the
 * board would, and checks their spine animations, clips, effect children and board flags as the
 * clock advances. The prefabs, the group.field sounds and the scene all come from LevelTest.Level.
 * The waits used here follow from the durations set there. Most animations last one second. The
 * character's Powerup fires Spawn at 0.3 s and Throw at 0.6 s. The dragon's Entry lasts 2.9 s with
 * a Walk event at 0.5 s, and its Angry fires Smoke, Fire and Power at 0.1, 0.2 and 0.5 s.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level's character and dragon, driven through the reporter as the board drives them, and their spawners.
/// </summary>
public class LevelCharacterTests : LevelTest
{
	/// <summary>
	/// Either idle is accepted, so the checks do not depend on which one is chosen.
	/// </summary>
	static readonly string[] Idles = { "Idle", "Idle_2" };

	[Fact]
	public void CharacterEntersIdlesAimsShootsReactsWinsOnceAndSounds()
	{
		Level(2);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
		// Entry is playing 2 s after GameStarting and has given way to an idle by 3 s.
		reporter.GameStarting();
		Player.RunFor(2f);
		Assert.Equal("Entry", Anim(character));
		Player.RunFor(1f);
		Assert.Contains(Anim(character), Idles);
		// Aim shows the AimEffect child at once, and its sound is checked after 1.5 s.
		reporter.Aim();
		Assert.True(character.transform.Find("AimEffect").gameObject.activeSelf);
		Player.RunFor(1.5f);
		Assert.Equal("sfxCharacter.aim", Playing(character));
		// A low shot count makes Throw use the tensed variants: Shoot_Tensed, then Idle_Tensed,
		// with no sound left playing.
		GameplayController.Instance.remainBubbleShoot = 3;
		reporter.Throw();
		Assert.Equal("Shoot_Tensed", Anim(character));
		Player.RunFor(1.1f);
		Assert.Equal("Idle_Tensed", Anim(character));
		Assert.Null(Playing(character));
		reporter.SpecialAnim(SpecialState.BubbleMiss);
		Assert.Equal("sfxCharacter.bubbleMiss", Playing(character));

		reporter.Win();
		Spine.TrackEntry win = character.GetComponent<SkeletonAnimation>().state.GetCurrent(0);
		Assert.StartsWith("ingameEffect.victory", Playing(character));
		Player.RunFor(0.5f);
		// A second Win and a GameOver must leave the first Win's track entry current, so the
		// character wins only once.
		reporter.Win();
		reporter.GameOver();
		Player.RunFor(1.5f);
		Assert.Same(win, character.GetComponent<SkeletonAnimation>().state.GetCurrent(0));
	}

	[Fact]
	public void CharacterThrowsThePowerUpToTheCannonCollectsItsRewardCriesAtGameOverAndShowsItsCryingFace()
	{
		Level(2);
		GameplayController board = GameplayController.Instance;
		CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
		GameplayAnimReporter.Instance.GameStarting();
		Player.RunFor(3f);
		// SetPowerupAnim makes the next Aim play Powerup. Its Spawn event moves the loaded bubble
		// under PowerupPlace's child at sorting order 11.
		character.SetPowerupAnim();
		GameplayAnimReporter.Instance.Aim();
		Assert.Equal("Powerup", Anim(character));
		Player.RunFor(0.35f);
		Transform place = character.transform.Find("PowerupPlace");
		Assert.Same(place.GetChild(0), board._loadedBubble.transform.parent);
		Assert.Equal(11, board._loadedBubble.GetComponent<SpriteRenderer>().sortingOrder);
		Player.RunFor(0.9f);
		// By 1.25 s the bubble is back under the cannon at order 2, the place has tweened onto the
		// cannon's position, and the character idles again.
		Assert.Same(board.canon.transform, board._loadedBubble.transform.parent);
		Assert.Equal(board.canon.transform.position, place.position);
		Assert.Equal(2, board._loadedBubble.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Contains(Anim(character), Idles);

		// The reward plays Coin_Collect after 1.1 s and Win a second later.
		character.PlayRewardAnimation();
		Player.RunFor(1.1f);
		Assert.Equal("Coin_Collect", Anim(character));
		Player.RunFor(1f);
		Assert.Equal("Win", Anim(character));
		// GameOver plays its sound at once, then Transition_Crying after 1.1 s and Crying one
		// second after that.
		GameplayAnimReporter.Instance.GameOver();
		Assert.Equal("ingameEffect.gameOver", Playing(character));
		Player.RunFor(1.1f);
		Assert.Equal("Transition_Crying", Anim(character));
		Player.RunFor(1f);
		Assert.Equal("Crying", Anim(character));

		SpriteLoader sprites = Make<SpriteLoader>();
		sprites.characterCryingIcons = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		CharacterCryingFace face = Asleep<CharacterCryingFace>();
		face.gameObject.AddComponent<Image>();
		face.gameObject.SetActive(true);
		// The face takes its sprite from the SpriteLoader's eight icons, indexed by the selected
		// theme's enum value.
		Assert.Same(sprites.characterCryingIcons[(int)CharacterTheme.PlrCharacter_1], face.GetComponent<Image>().sprite);
	}

	[Fact]
	public void SpawnersPlaceTheChosenOnesOnceAndTheDragonWalksInIdlesTurnsAngryIsHitDiesAndGloats()
	{
		Level(20, EnemyTheme.Minion_First);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		GameplayController board = GameplayController.Instance;
		LevelCharacterManager manager = LevelCharacterManager.Instance;
		DragonItem dragon = manager.selectedDragon;
		// Each spawner parents its pick under itself and hands back that same instance from Spawn,
		// with one CharacterItem on it, so nothing is spawned twice.
		Assert.Same(manager.characterSpawner.transform, manager.selectedCharacter.transform.parent);
		Assert.Single(manager.selectedCharacter.GetComponents<CharacterItem>());
		Assert.Same(manager.selectedCharacter, manager.characterSpawner.Spawn());
		Assert.Same(manager.dragonSpawner.transform, dragon.transform.parent);
		Assert.Same(dragon, manager.dragonSpawner.Spawn());
		reporter.GameStarting();
		Assert.Equal("Entry", Anim(dragon));
		// The entry sound plays by 0.55 s, the dragon holds still until 0.8 s, and by 2 s it has
		// walked from startPosition (5, 0, 0) to endPosition (3, 0, 0).
		Player.RunFor(0.55f);
		Assert.Equal("sfxMinions.entry", Playing(dragon));
		Vector3 paused = dragon.transform.localPosition;
		Player.RunFor(0.25f);
		Assert.Equal(paused, dragon.transform.localPosition);
		Player.RunFor(1.2f);
		Assert.Equal(new Vector3(3, 0, 0), dragon.transform.localPosition);
		Assert.Contains(Anim(dragon), Idles);

		// AngryBoss blocks touch at once. The Fire child shows by 0.25 s and touch is back by 0.55
		// s.
		reporter.SpecialAnim(SpecialState.AngryBoss);
		Assert.False(board.IsGameTouchActive);
		Player.RunFor(0.25f);
		Assert.True(dragon.transform.Find("Fire").gameObject.activeSelf);
		Player.RunFor(0.3f);
		Assert.True(board.IsGameTouchActive);

		Player.RunFor(0.5f);
		// The first landed bird makes the dragon play Hit and the character Happy_Enemy_Hit. The
		// second plays the die sound, then Die a second later, and sets the board's boss-death
		// flag.
		reporter.BirdLanded();
		Assert.Equal("Hit", Anim(dragon));
		Assert.Equal("Happy_Enemy_Hit", Anim(manager.selectedCharacter));
		Player.RunFor(1.1f);
		Assert.Contains(Anim(dragon), Idles);
		reporter.BirdLanded();
		Assert.Equal("sfxMinions.die", Playing(dragon));
		Player.RunFor(1.1f);
		Assert.Equal("Die", Anim(dragon));
		Assert.True(board.isBossDeathAnimationStart);
		reporter.Lose();
		Assert.Equal("sfxMinions.gContinue", Playing(dragon));
		// After GameOver the dragon plays Happy at once. It is silent at 1.5 s and playing its win
		// sound by 2.5 s.
		reporter.GameOver();
		Assert.Equal("Happy", Anim(dragon));
		Player.RunFor(1.5f);
		Assert.Null(Playing(dragon));
		Player.RunFor(1f);
		Assert.Equal("sfxMinions.win", Playing(dragon));
	}

	[Fact]
	public void OnADoubleBossLevelTheMiniBossReentersAndTheBeatenBossSendsItsGemsToTheCharacter()
	{
		// The MiniBoss goes back to Entry after two landings instead of dying.
		Level(100, EnemyTheme.MiniBoss);
		GameplayAnimReporter.Instance.GameStarting();
		Player.RunFor(2f);
		GameplayAnimReporter.Instance.BirdLanded();
		GameplayAnimReporter.Instance.BirdLanded();
		Assert.Equal("Entry", Anim(LevelCharacterManager.Instance.selectedDragon));

		// The Boss run on the same level starts once level 100 is marked unlocked.
		LevelPlayerPrefs.SetUnlock(100);
		Level(100, EnemyTheme.Boss);
		GameplayAnimReporter.Instance.GameStarting();
		Player.RunFor(2f);
		GameplayAnimReporter.Instance.BirdLanded();
		Player.RunFor(1.1f);
		int gems = ItemManager.Gems;
		GameplayAnimReporter.Instance.BirdLanded();
		Player.RunFor(1.2f);
		Assert.Equal("Die_Ctd", Anim(LevelCharacterManager.Instance.selectedDragon));
		Player.RunFor(1.9f);
		// 3.1 s after the killing landing the beaten boss's reward has added 25 gems and the
		// character plays Coin_Anticipate. The coin sound may play on any AudioSource, so every
		// source is searched.
		Assert.Equal(gems + 25, ItemManager.Gems);
		Assert.Equal("Coin_Anticipate", Anim(LevelCharacterManager.Instance.selectedCharacter));
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip != null && a.clip.name == "sfxReward.coinAdded");
	}
}
