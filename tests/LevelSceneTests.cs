using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// The level scene's controller, HUD, score board and the reporter that hands the board's events on.
/// </summary>
public class LevelSceneTests : LevelTest
{
	class Receiver : IGameplayAnim
	{
		public readonly List<string> calls = new List<string>();
		public void GameStarting() { calls.Add("GameStarting"); }
		public void Throw() { calls.Add("Throw"); }
		public void BirdLanded(bool allLanded) { calls.Add("Landed:" + allLanded); }
		public void Normal() { calls.Add("Normal"); }
		public void Aim() { calls.Add("Aim"); }
		public void Lose() { calls.Add("Lose"); }
		public void Win() { calls.Add("Win"); }
		public void WinOver() { calls.Add("WinOver"); }
		public void GameOver() { calls.Add("GameOver"); }
		public void Continue() { calls.Add("Continue"); }
		public void Special(SpecialState specialState) { calls.Add(specialState.ToString()); }
	}

	static void RunUntilLoaded(int scene)
	{
		Assert.True(Player.RunUntil(() => SceneManager.GetActiveScene().buildIndex == scene && !WelrinorLoading.Instance.gameObject.activeSelf, 10f));
	}

	[Fact]
	public void LevelStartHidesTheBirdCountOnLevelOneBlocksTheBottomAndPausePassesOn()
	{
		AppConfig.BIRD_SHOW_PERCENTAGE = 100;
		BirdLoader(out FlyingBird bird);
		Level(1, hud: true);
		GameSceneController hud = GameSceneController.Instance;
		Assert.False(Get<GameObject>(hud, "birdCountObj").activeSelf);
		Assert.False(Get<CanvasGroup>(hud, "bottomCanvasGroup").blocksRaycasts);
		Assert.False(hud.ContinueMenu.activeSelf);
		int clicks = 0;
		hud.settingButton.onClick.AddListener(() => clicks++);
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		hud.EnableBottomPanelRaycast = true;
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.Equal(1, clicks);

		Player.RunFor(1f);
		Vector3 at = bird.transform.GetChild(0).position;
		hud.PauseGame(true);
		Player.RunFor(0.5f);
		Assert.False(hud.settingButton.interactable);
		Assert.Equal(at, bird.transform.GetChild(0).position);
		hud.PauseGame(false);
		Player.RunFor(0.5f);
		Assert.True(hud.settingButton.interactable);
		Assert.NotEqual(at, bird.transform.GetChild(0).position);
	}

	[Fact]
	public void QuitAsksUnlessLivesAreInfiniteRestartSpendsALifeOrOpensTheShopAndNextLevelQueuesItsDialog()
	{
		WelrinorDialog dialog = Asleep<WelrinorDialog>();
		Object.DontDestroyOnLoad(dialog);
		dialog.title = Text(dialog);
		dialog.message = Text(dialog);
		dialog.icon = Child(dialog, "Icon").AddComponent<Image>();
		dialog.buttons = new[] { "Yes", "No" }.Select(name => Child(dialog, name, typeof(Button)).GetComponent<Button>()).ToArray();
		foreach (Button button in dialog.buttons)
			Text(button);
		dialog.closeButton = Child(dialog, "Close", typeof(Button)).GetComponent<Button>();
		dialog.gameObject.SetActive(true);
		dialog.gameObject.SetActive(false);
		Level(3, hud: true);
		int lives = ItemManager.Lifes;

		ItemManager.Instance.HasInfiniteLife = true;
		LevelSelectController.IsSecondWitchAttack = true;
		GameSceneController hud = GameSceneController.Instance;
		hud.QuitAndRestartGameUsingLife();
		Assert.False(dialog.gameObject.activeSelf);
		Assert.False(LevelSelectController.IsSecondWitchAttack);
		RunUntilLoaded(5);
		Assert.Equal(lives, ItemManager.Lifes);
		Assert.True(hud == null);

		ItemManager.Instance.HasInfiniteLife = false;
		GameSceneController.Instance.QuitAndRestartGameUsingLife();
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal(TextStrings.Get(rowIds.ID_LEVEL_QUIT_TITLE), dialog.title.Get());
		Assert.Equal("No", dialog.buttons[1].GetComponentInChildren<WelrinorText>().Get());
		dialog.buttons[1].onClick.Invoke();
		Assert.False(dialog.gameObject.activeSelf);
		GameSceneController.Instance.QuitAndRestartGameUsingLife();
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal(lives - 1, ItemManager.Lifes);
		RunUntilLoaded(5);

		PopupCanvas popups = Make<PopupCanvas>();
		popups.popups = new[] { null, new GameObject("LifeShop").AddComponent<TweenMe>() };
		popups.popups[1].gameObject.SetActive(false);
		ItemManager.Instance.SpendLife(ItemManager.Lifes);
		GameSceneController.Instance.RestartGameUsingLife();
		Assert.True(popups.popups[1].gameObject.activeSelf);
		Assert.False(WelrinorLoading.Instance.gameObject.activeSelf);

		GameplayController.Instance.canPlayNextLevel = true;
		GameSceneController.Instance.NextLevel();
		Assert.True(LevelSelectController.needShowPlayDialog);
		Assert.Equal(4, LevelSelectController.QueuedLevel);
		RunUntilLoaded(Constants.Levels.MAP);
	}

	[Fact]
	public void HudShowsMenusAndPanelsGreysLockedBoostsFillsTheLanternAndSetsCanvasLayers()
	{
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		Level(7, hud: true);
		GameSceneController hud = GameSceneController.Instance;
		TweenMe top = Get<TweenMe>(hud, "topPanel"), bottom = Get<TweenMe>(hud, "bottomPanel");
		GameObject score = Get<GameObject>(hud, "scoreObj");
		hud.ManageHud(true, true, false);
		Player.RunFor(0.5f);
		Assert.Equal(Vector3.one, top.transform.localScale);
		Assert.False(score.activeSelf);
		hud.ShowContinueMenu(true);
		Player.RunFor(0.5f);
		Assert.True(hud.ContinueMenu.activeSelf);
		Assert.Equal(Vector3.zero, top.transform.localScale);
		Assert.Equal(Vector3.zero, bottom.transform.localScale);
		Assert.True(score.activeSelf);
		hud.ShowLoseMenu(true);
		Assert.True(hud.LoseMenu.activeSelf);
		Assert.False(score.activeSelf);
		hud.ShowWinMenu(true);
		Assert.True(hud.WinMenu.activeSelf && score.activeSelf);
		hud.ShowBottomPanel(false, false);
		Assert.False(bottom.gameObject.activeSelf);

		GameplayController.Instance.brustBubbleCount = 6;
		hud.EnableBottomPanel = true;
		Assert.True(hud.settingButton.interactable);
		Assert.False(Get<CanvasGroup>(hud, "boostCanvasGroup").interactable);
		Assert.Equal(0.6f, Get<ProgressBar_Controller>(hud, "lanternFill").fill.fillAmount, 3);
		GlobalData.SetCurrentLevel(8, true);
		hud.EnableBottomPanel = true;
		Assert.False(hud.settingButton.interactable);

		hud.GrayoutBoost(BoostType.Magic);
		GameObject[] boosts = Get<GameObject[]>(hud, "boostButtons");
		Assert.Equal(new[] { true, false, true, true }, boosts.Select(b => b.GetComponent<Image>().material != null));
		Assert.Equal(new Vector2(2, 0), hud.UnlockedBoosterPosition(BoostType.Magic, null));
		Assert.False(Get<GridLayoutGroup>(hud, "boosterBar").enabled);

		hud.SetHudCanvasLayer();
		hud.SetHudCanvasLayer("UI", 10);
		Assert.Equal(new[] { "UI:10", "UI:11", "UI:11" }, new[] { "hudCanvas", "levelUpButton", "levelupCircle" }
			.Select(name => Get<Canvas>(hud, name)).Select(c => c.sortingLayerName + ":" + c.sortingOrder));
		hud.SetHudCanvasLayer();
		Assert.Equal(new[] { 25, 28, 29 }, new[] { "hudCanvas", "levelUpButton", "levelupCircle" }.Select(name => Get<Canvas>(hud, name).sortingOrder));
	}

	[Fact]
	public void ScoreBoardPlacesFlagsByTheTargetsAndFillsEachStarAsTheScorePassesIt()
	{
		GameplayController board = Make<GameplayController>();
		board.starTargets = new[] { 1000, 2000, 4000 };
		board.currentScore = 2500;
		GameplayScoreBoard scores = Asleep<GameplayScoreBoard>();
		scores.controller = board;
		scores.scoreText = Text();
		scores.fillStar = new Sprite();
		scores.emptyStar = new Sprite();
		scores.progressBar = new GameObject("Bar").AddComponent<ProgressBar_Controller>();
		scores.progressBar.fill = scores.progressBar.gameObject.AddComponent<Image>();
		scores.StarTargetFlags = new[] { 0, 1, 2 }.Select(i => new GameObject("Flag" + i, typeof(Image), typeof(Animation))).ToArray();
		scores.gameObject.SetActive(true);
		scores.Initialize();
		Image[] stars = scores.StarTargetFlags.Select(f => f.GetComponent<Image>()).ToArray();
		RectTransform[] flags = scores.StarTargetFlags.Select(f => f.GetComponent<RectTransform>()).ToArray();
		Assert.Equal(new[] { 125f, 250f, 475f }, flags.Select(f => (float)System.Math.Round(f.anchoredPosition.x, 2)));
		Assert.Equal(new[] { scores.fillStar, scores.fillStar, scores.emptyStar }, stars.Select(s => s.sprite));
		Assert.Equal(340.284f, flags[1].localEulerAngles.z, 2);
		Assert.Equal(-3.7f, flags[2].anchoredPosition.y, 3);
		Assert.False(scores.StarTargetFlags[1].GetComponent<Animation>().isPlaying);

		board.currentScore = 3000;
		Player.RunFor(0.1f);
		Assert.Equal("3000", scores.scoreText.Get());
		Assert.Equal(0.75f, scores.progressBar.fill.fillAmount, 3);
		Assert.Same(scores.emptyStar, stars[2].sprite);
		board.currentScore = 4001;
		Player.RunFor(0.1f);
		Assert.Same(scores.fillStar, stars[2].sprite);
		Assert.True(scores.StarTargetFlags[2].GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void ReporterHandsEventsToEachReceiverOnceCountsLandingsToAllRescuedAndKnowsTension()
	{
		Level(2);
		GameplayAnimReporter reporter = GameplayAnimReporter.Instance;
		GameplayController board = GameplayController.Instance;
		var receiver = new Receiver();
		reporter.Add(receiver);
		reporter.Add(receiver);
		reporter.Add(null);
		reporter.GameStarting();
		Assert.True(LevelCharacterManager.Instance.selectedCharacter.gameObject.activeSelf);
		reporter.Throw();
		reporter.Aim();
		reporter.Normal();
		reporter.SpecialAnim(SpecialState.Combo);
		reporter.Lose();
		reporter.Continue();
		reporter.Win();
		reporter.WinOver();
		reporter.GameOver();
		for (int i = 0; i < 3; i++)
			reporter.BirdLanded();
		Assert.Equal("GameStarting Throw Aim Normal Combo Lose Continue Win WinOver GameOver Landed:False Landed:True Landed:False",
			string.Join(" ", receiver.calls));
		Assert.True(board.allBirdRescued);
		reporter.Remove(receiver);
		reporter.Throw();
		Assert.Equal(13, receiver.calls.Count);

		board.remainBubbleShoot = 6;
		Assert.True(reporter.IsTension);
		board.isGameAboutToWin = true;
		Assert.False(reporter.IsTension);
		board.isGameAboutToWin = false;
		LevelSelectController.UsingLevelUp = true;
		Assert.False(reporter.IsTension);
		LevelSelectController.UsingLevelUp = false;
		board.remainBubbleShoot = 7;
		Assert.False(reporter.IsTension);
	}
}
