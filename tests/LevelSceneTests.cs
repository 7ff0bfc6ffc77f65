/*
 * Tests the level HUD controller with its pause, restart and next-level flow, then the score
 * board, then how GameplayAnimReporter passes the board's events on to receivers. Receiver records
 * each IGameplayAnim call as text, so one string comparison checks order, duplicates and removal.
 * RunUntilLoaded waits for the wanted build index and for the loading overlay to hide before a
 * test goes on. The HUD tests rely on Level(..., hud: true) from LevelTest, which builds a
 * GameSceneController with its private panels, canvases and boost buttons wired by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The level scene's controller and HUD, its score board and the reporter that hands the board's events on.
/// </summary>
public class LevelSceneTests : LevelTest
{
	/// <summary>
	/// Each call appends one word and a trailing space, so the expected string lists calls in the
	/// order they arrived.
	/// </summary>
	class Receiver : IGameplayAnim
	{
		public string calls = "";
		public void GameStarting() => calls += "Start ";
		public void Throw() => calls += "Throw ";
		public void BirdLanded(bool allLanded) => calls += "Landed:" + allLanded + " ";
		public void Normal() => calls += "Normal ";
		public void Aim() => calls += "Aim ";
		public void Lose() => calls += "Lose ";
		public void Win() => calls += "Win ";
		public void WinOver() => calls += "WinOver ";
		public void GameOver() => calls += "GameOver ";
		public void Continue() => calls += "Continue ";
		public void Special(SpecialState state) => calls += state + " ";
	}

	static void RunUntilLoaded(int scene)
	{
		// The scene index alone is not enough, because the loading overlay must also be hidden.
		// The wait gives up after 10 s of player time.
		Assert.True(Player.RunUntil(() => SceneManager.GetActiveScene().buildIndex == scene && !WelrinorLoading.Instance.gameObject.activeSelf, 10f));
	}

	[Fact]
	public void LevelOneStartsWithoutBirdCountAndBottomRaycastsAndPausePassesToBoardAndSettings()
	{
		AppConfig.BIRD_SHOW_PERCENTAGE = 100;
		// This is the bird's mover (loader, then Bird, then Mover), used to see whether pausing
		// freezes it.
		Transform bird = BirdLoader(out _).transform.GetChild(0).GetChild(0);
		Level(1, hud: true);
		GameSceneController hud = GameSceneController.Instance;
		Assert.False(Get<GameObject>(hud, "birdCountObj").activeSelf || Get<CanvasGroup>(hud, "bottomCanvasGroup").blocksRaycasts);
		Assert.False(hud.settingButton.GetComponent<WelrinorEscapeButton>().enabled || hud.ContinueMenu.activeSelf);
		Player.RunFor(1f);
		Vector3 at = bird.position;
		// Pausing disables the settings button and stops the bird. Unpausing restores both.
		hud.PauseGame(true);
		Player.RunFor(0.5f);
		Assert.False(hud.settingButton.interactable);
		Assert.Equal(at, bird.position);
		hud.PauseGame(false);
		Player.RunFor(0.5f);
		Assert.True(hud.settingButton.interactable && at != bird.position);
	}

	[Fact]
	public void QuitAsksUnlessLivesAreInfiniteRestartSpendsALifeOrOpensTheShopAndNextLevelQueuesItsDialog()
	{
		// The dialog is kept across scene loads so that it can be checked after each restart.
		WelrinorDialog dialog = Parts.Dialog();
		Object.DontDestroyOnLoad(dialog);
		dialog.panel.gameObject.SetActive(false);
		Level(3, hud: true);
		int lives = ItemManager.Lifes;
		// With infinite lives, quitting shows no dialog, reloads scene 5 with a new controller and
		// spends no life.
		ItemManager.Instance.HasInfiniteLife = true;
		GameSceneController first = GameSceneController.Instance;
		first.QuitAndRestartGameUsingLife();
		Assert.False(dialog.panel.gameObject.activeSelf);
		RunUntilLoaded(5);
		Assert.True(first == null && ItemManager.Lifes == lives);

		// With finite lives the Quit Level? dialog appears. Button 1 closes it, while button 0
		// spends one life and reloads.
		ItemManager.Instance.HasInfiniteLife = false;
		GameSceneController.Instance.QuitAndRestartGameUsingLife();
		Assert.Equal("Quit Level?", dialog.titleText.Get());
		dialog.buttons[1].onClick.Invoke();
		Player.RunFor(0.5f);
		Assert.False(dialog.panel.gameObject.activeSelf);
		GameSceneController.Instance.QuitAndRestartGameUsingLife();
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal(lives - 1, ItemManager.Lifes);
		RunUntilLoaded(5);

		PopupCanvas popups = Make<PopupCanvas>();
		popups.popups = new[] { null, new GameObject("LifeShop").AddComponent<TweenMe>() };
		// With every life spent, restarting opens popup 1 and shows no loading overlay. Popup 0 is
		// null because it is never used.
		ItemManager.Instance.SpendLife(ItemManager.Lifes);
		GameSceneController.Instance.RestartGameUsingLife();
		Assert.True(popups.popups[1].gameObject.activeSelf && !WelrinorLoading.Instance.gameObject.activeSelf);

		// NextLevel queues level 4 with its play dialog and loads the map.
		GameplayController.Instance.canPlayNextLevel = true;
		GameSceneController.Instance.NextLevel();
		Assert.True(LevelSelectController.needShowPlayDialog);
		Assert.Equal(4, LevelSelectController.QueuedLevel);
		RunUntilLoaded(Constants.Levels.MAP);
	}

	[Fact]
	public void HudShowsMenusAndPanelsGreysLockedBoostsFillsTheLanternAndLayersItsCanvases()
	{
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		Level(7, hud: true);
		GameSceneController hud = GameSceneController.Instance;
		TweenMe top = Get<TweenMe>(hud, "topPanel");
		GameObject score = Get<GameObject>(hud, "scoreObj");
		// Top panel is at full scale after ManageHud. The continue menu shows the score and
		// shrinks the top panel to zero, and the lose menu hides the score.
		hud.ManageHud(true, true, false);
		Player.RunFor(0.5f);
		Assert.Equal(Vector3.one, top.transform.localScale);
		hud.ShowContinueMenu(true);
		Player.RunFor(0.5f);
		Assert.True(hud.ContinueMenu.activeSelf && score.activeSelf);
		Assert.Equal(Vector3.zero, top.transform.localScale);
		hud.ShowLoseMenu(true);
		Assert.True(hud.LoseMenu.activeSelf && !score.activeSelf);

		// Six burst bubbles give a lantern fill of 0.6. With the bottom panel on, settings become
		// interactable while the boost group does not.
		GameplayController.Instance.brustBubbleCount = 6;
		hud.EnableBottomPanel = true;
		Assert.True(hud.settingButton.interactable && !Get<CanvasGroup>(hud, "boostCanvasGroup").interactable);
		Assert.Equal(0.6f, Get<ProgressBar_Controller>(hud, "lanternFill").CurValue, 3);
		// After greying Magic, only button 1 has no material. That button sits at x 2, the
		// position UnlockedBoosterPosition reports for Magic.
		hud.GrayoutBoost(BoostType.Magic);
		Assert.Equal(new[] { true, false, true, true }, Get<GameObject[]>(hud, "boostButtons").Select(b => b.GetComponent<Image>().material != null));
		Assert.Equal(new Vector2(2, 0), hud.UnlockedBoosterPosition(BoostType.Magic, null));

		hud.SetHudCanvasLayer();
		Assert.Equal(new[] { 25, 28, 29 }, new[] { "hudCanvas", "levelUpButton", "levelupCircle" }.Select(c => Get<Canvas>(hud, c).sortingOrder));
	}

	[Fact]
	public void ScoreBoardPlacesFlagsByTheTargetsAndFillsEachStarAsTheScorePassesIt()
	{
		GameplayController board = Make<GameplayController>();
		board.starTargets = new[] { 1000, 2000, 4000 };
		board.currentScore = 2500;
		GameplayScoreBoard scores = Asleep<GameplayScoreBoard>();
		scores.controller = board;
		scores.scoreText = Text(scores);
		scores.fillStar = new Sprite();
		scores.progressBar = Child(scores, "Bar", typeof(Image)).AddComponent<ProgressBar_Controller>();
		scores.progressBar.fillImage = scores.progressBar.GetComponent<Image>();
		scores.StarTargetFlags = new[] { 0, 1, 2 }.Select(i => new GameObject("Flag", typeof(Image), typeof(Animation))).ToArray();
		scores.gameObject.SetActive(true);
		scores.Initialize();
		// At 2500 points against targets of 1000, 2000 and 4000, the first two flags start filled.
		// Flag 1 was already passed at Initialize, so it does not animate.
		Assert.Equal(new[] { 125, 250, 475 }, scores.StarTargetFlags.Select(f => Mathf.RoundToInt(f.transform.localPosition.x)));
		Assert.Equal(new[] { true, true, false }, scores.StarTargetFlags.Select(f => f.GetComponent<Image>().sprite == scores.fillStar));
		Assert.False(scores.StarTargetFlags[1].GetComponent<Animation>().isPlaying);

		// 4001 passes the last target. Within 0.1 s the text reads 4001, the bar is full, and the
		// third flag is filled and animating.
		board.currentScore = 4001;
		Player.RunFor(0.1f);
		Assert.Equal("4001", scores.scoreText.Get());
		Assert.Equal(1f, scores.progressBar.CurValue);
		Assert.Same(scores.fillStar, scores.StarTargetFlags[2].GetComponent<Image>().sprite);
		Assert.True(scores.StarTargetFlags[2].GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void ReporterHandsEventsToEachReceiverOnceCountsLandingsToAllRescuedAndKnowsTension()
	{
		Level(2);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		GameplayController board = GameplayController.Instance;
		var receiver = new Receiver();
		// The same receiver added twice and a null added once must still give one call per event.
		reporter.Add(receiver);
		reporter.Add(receiver);
		reporter.Add(null);
		reporter.GameStarting();
		Assert.True(LevelCharacterManager.Instance.selectedCharacter.gameObject.activeSelf);
		reporter.Throw();
		reporter.SpecialAnim(SpecialState.Combo);
		reporter.Win();
		// Of three landings, only the second reports allLanded true. The board's allBirdRescued
		// flag is set by the end.
		for (int i = 0; i < 3; i++)
			reporter.BirdLanded();
		// Lose comes after Remove, so it must not appear in the recorded calls.
		reporter.Remove(receiver);
		reporter.Lose();
		Assert.Equal("Start Throw Combo Win Landed:False Landed:True Landed:False ", receiver.calls);
		Assert.True(board.allBirdRescued);

		// Six shots left counts as tension until the board is about to win.
		board.remainBubbleShoot = 6;
		Assert.True(reporter.IsTension);
		board.isGameAboutToWin = true;
		Assert.False(reporter.IsTension);
	}
}
