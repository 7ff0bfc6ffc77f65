/*
 * Tests editor tools and in-game test scripts: the sprite spawner, the level shuffler that
 * rewrites the level config and level files, the environment effect switch, the TestLevels window
 * and its start-up jump, the test button, the animation, JSON and dummy scripts, and a cloud
 * config tool talking to a local test server. Editor-only behaviour is reached by switching
 * Player.EditMode, and on-screen buttons are pressed by Player.SendGUI with their labels. Results
 * are read back from PlayerPrefs, files, logs and static game state.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

/// <summary>
/// The game's editor tools and in-game test scripts, run as the editor or the player runs them.
/// </summary>
public class ToolTests : GameTest
{
	/// <summary>
	/// SetParent here keeps world position, which matters where a position is set on a nested
	/// child.
	/// </summary>
	static Transform Child(Transform parent, string name)
	{
		var child = new GameObject(name).transform;
		child.SetParent(parent);
		return child;
	}

	[Fact]
	public void SpawnSpritesMakesOneWorldSpritePerSourceImageInEditModeAndCleans()
	{
		// The same scene is run once without and once with CLEAN, in edit mode.
		foreach (bool clean in new[] { false, true })
		{
			Player.EditMode = true;
			EditorSpawnSprites spawner = Asleep<EditorSpawnSprites>();
			spawner.CLEAN = clean;
			spawner.parent = new GameObject("World").transform;
			Child(spawner.parent, "Old");
			var sprites = new Sprite[2];
			// Each image sits under Page, then Holder, with its map name, and is placed 10 units
			// higher than the one before.
			Image[] images = new[] { "Map 3", "Map 12" }.Select((name, i) =>
			{
				Transform bg = Child(Child(Child(spawner.transform, "Page" + i), "Holder"), name);
				bg.position = new Vector3(0, 10 * i, 0);
				Image image = bg.gameObject.AddComponent<Image>();
				image.sprite = sprites[i] = new Sprite();
				return image;
			}).ToArray();
			spawner.gameObject.SetActive(true);

			// The number in each image name becomes a two-digit suffix, so Map 3 gives
			// WorldSprite03 and Map 12 gives WorldSprite12. The Old child is removed, and each
			// sprite keeps its image's sprite and world position.
			Assert.Equal(new[] { "WorldSprite03", "WorldSprite12" }, spawner.parent.Cast<Transform>().Select(t => t.name));
			SpriteRenderer second = spawner.parent.Find("WorldSprite12").GetComponent<SpriteRenderer>();
			Assert.Same(sprites[1], second.sprite);
			Assert.Equal(new Vector3(0, 10, 0), second.transform.position);
			Assert.Equal(-2, second.sortingOrder);
			Assert.Equal(1.23f, second.transform.localScale.x, 3);
			// With CLEAN the source images and the spawner itself are destroyed. Without it they
			// stay but are disabled.
			Assert.Equal(clean, images[0] == null);
			Assert.Equal(clean, spawner == null);
			if (!clean)
			{
				Assert.False(images[0].enabled);
				Assert.False(spawner.enabled);
			}
		}

		// In play mode it does nothing.
		Player.EditMode = false;
		EditorSpawnSprites playing = Asleep<EditorSpawnSprites>();
		playing.parent = new GameObject("World2").transform;
		Child(playing.parent, "Old");
		playing.gameObject.SetActive(true);
		// In play mode the Old child is still the only one.
		Assert.Equal(1, playing.parent.childCount);
	}

	[Fact]
	public void LevelShuffleLogsADryRunAndSwapsLevelsAndRowsInBatchesLeavingDoubleBossLevels()
	{
		Player.SetDataPath(Path.Combine(Application.persistentDataPath, "Assets"));
		string folder = Application.dataPath + "/Bubble Shooter Original/Resources/MapData/";
		Directory.CreateDirectory(folder + "Levels");
		string config = folder + "GameLevelsConfig.csv";
		// The config has a header plus 1500 rows, with row n reading "n,cfgn", and level files
		// exist for levels 101 to 1500.
		File.WriteAllLines(config, new[] { "level,config" }.Concat(Enumerable.Range(1, 1500).Select(l => l + ",cfg" + l)));
		Func<int, string> file = level => folder + "Levels/config_level_data_" + level + ".txt";
		for (int level = 101; level <= 1500; level++)
			File.WriteAllText(file(level), "level " + level);

		EditorLevelShuffle shuffle = Make<EditorLevelShuffle>();
		// The default dry run only logs. 1400 levels in batches of 50 give 28 batch warnings, and
		// no row or file changes.
		Player.Frame();
		Assert.Equal(28, logs.Count(l => l.StartsWith("Warning: Shuffling [")));
		Assert.Contains("Warning: ---- Done -----", logs);
		Assert.Equal("150,cfg150", File.ReadLines(config).ElementAt(150));
		Assert.All(Enumerable.Range(101, 1400), l => Assert.Equal("level " + l, File.ReadAllText(file(l))));

		// A real run has to be turned on explicitly.
		Make<EditorLevelShuffle>().isDryRun = false;
		Player.Frame();
		string[] rows = File.ReadAllLines(config);
		Assert.Equal(1501, rows.Length);
		int moved = 0;
		for (int level = 101; level <= 1500; level++)
		{
			// Substring(6) drops "level " to recover which level's file landed here. The row must
			// name the same source, so rows and files move together.
			int from = int.Parse(File.ReadAllText(file(level)).Substring(6));
			Assert.Equal(level + ",cfg" + from, rows[level]);
			// Every swap stays inside its 50-level batch.
			Assert.Equal((level - 101) / 50, (from - 101) / 50);
			// Levels that are multiples of DRAGON_DOUBLE_BOSS_GAP keep their own data.
			Assert.True(level % UnlockManager.DRAGON_DOUBLE_BOSS_GAP != 0 || from == level);
			moved += from != level ? 1 : 0;
		}
		Assert.InRange(moved, 1000, 1400);
		// Rows below 101 are outside the shuffle and stay as written.
		Assert.Equal("7,cfg7", rows[7]);
	}

	[Fact]
	public void EnvironmentEffectsTestShowsTheChosenEffectAndFollowsItInEditMode()
	{
		EnvironmentEffects manager = Asleep<EnvironmentEffects>();
		manager.effects = new[] { EnvironmentEffects.EffectName.RAIN, EnvironmentEffects.EffectName.SNOW }
			.Select(name => new EnvironmentEffects.Effect { name = name, obj = new GameObject(name.ToString()) }).ToArray();
		TestEnvironmentEffects test = manager.gameObject.AddComponent<TestEnvironmentEffects>();
		// The test script holds the effect as its enum's integer value.
		test.testBg = (int)EnvironmentEffects.EffectName.SNOW;
		manager.gameObject.SetActive(true);
		Assert.Equal(new[] { false, true }, manager.effects.Select(e => e.obj.activeSelf));

		// In play mode a new choice turns the old effect off on the next frame but does not show
		// the new one. In edit mode the next frame shows it.
		test.testBg = (int)EnvironmentEffects.EffectName.RAIN;
		Player.Frame();
		Assert.False(manager.effects[0].obj.activeSelf);
		Player.EditMode = true;
		Player.Frame();
		Assert.Equal(new[] { true, false }, manager.effects.Select(e => e.obj.activeSelf));
	}

	[Fact]
	public void TestLevelsWipesUnlocksAndGoesToItsLevelOnStart()
	{
		PlayerPrefs.SetInt("Gems", 9);
		// Scene 4 is a map that goes on to the level, and scene 5 stands for the level scene.
		Player.RegisterScene(4, () => new GameObject("Map").AddComponent<LevelSelectController>());
		Player.RegisterScene(5, () => { });
		TestLevels test = Asleep<TestLevels>();
		test.freshStart = true;
		test.gotoLevel = 12;
		// Starting fresh wipes PlayerPrefs, so the Gems key set above is gone.
		test.gameObject.SetActive(true);
		Assert.False(PlayerPrefs.HasKey("Gems"));
		// The script is kept across scene loads so its delayed work can still run.
		UnityEngine.Object.DontDestroyOnLoad(test);
		// After 0.3 s levels up to 12 are unlocked, and level 1 has a score of 100.
		Player.RunFor(0.3f);
		Assert.Equal(12, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.Equal(100, PlayerPrefs.GetInt("Score_1"));

		UnityEngine.SceneManagement.SceneManager.LoadScene(4);
		// Loading the map reaches scene 5 within ten seconds, with level 12 as the last visit and
		// the current level.
		Assert.True(Player.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 5, 10f));
		Assert.Equal(12, LevelSelectController.LastVisit);
		Assert.Equal(12, GlobalData.GetCurrentLevel());
	}

	[Fact]
	public void TestLevelsWindowButtonsEachDoWhatTheySay()
	{
		Player.RegisterScene(4, () => { });
		TestLevels test = Make<TestLevels>();
		UnityEngine.Object.DontDestroyOnLoad(test);
		Player.Frame();
		// Unlock All does nothing until ^ has been pressed.
		Player.SendGUI("Unlock All Level");
		Assert.Equal(0, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Player.SendGUI("^");
		Player.SendGUI("Unlock All Level");
		Assert.Equal(BranchPairSetup.MAXLEVEL, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Player.SendGUI("Lock All Level");
		Assert.Equal(0, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.False(PlayerPrefs.HasKey("Score_5"));

		// Unlock Till 10 unlocks 1 to 10 with their scores; Unlock + 5 then goes on from 10 to 15.
		Player.SendGUI("Unlock Till", "10");
		Assert.Equal(10, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.All(new[] { 1, 5, 10 }, l => Assert.Equal(100, PlayerPrefs.GetInt("Score_" + l)));
		Player.SendGUI("Unlock +", "5");
		Assert.Equal(15, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.Equal(100, PlayerPrefs.GetInt("Score_12"));
		// The private Lock with 3 lowers the unlocked level to 11 and deletes the scores of 12 and
		// 15.
		typeof(TestLevels).GetMethod("Lock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(test, new object[] { 3 });
		Assert.Equal(11, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.All(new[] { 12, 15 }, l => Assert.False(PlayerPrefs.HasKey("Score_" + l)));

		int gems = ItemManager.Gems;
		// The third SendGUI argument is the amount fed to Add Coins.
		Player.SendGUI("Add Coins", null, "30");
		Assert.Equal(gems + 30, ItemManager.Gems);
		// Completing level 7 writes a score of 20000, marks 8 as newly unlocked, and flags the map
		// to move its icon rather than show the completion screen.
		Player.SendGUI("Please\nComplete\nLevel", null, null, "7");
		Assert.Equal(7, GlobalData.GetCurrentLevel());
		Assert.Equal(20000, PlayerPrefs.GetInt("Score_7"));
		Assert.Equal(8, LevelSelectController.NewUnlockedLevel);
		Assert.True(LevelSelectController.needUpdateMoveSquirrelIcon && !LevelSelectController.needShowLevelsComplete);

		// DeathBall with no board does nothing. With a loaded bubble it sets ID 99 and the sprite
		// at index 98, the last of 99.
		Player.SendGUI("DeathBall");
		GameplayController board = new GameObject("Board").AddComponent<GameplayController>();
		Bubble loaded = board._loadedBubble = new GameObject("Loaded", typeof(SpriteRenderer)).AddComponent<Bubble>();
		Sprite[] sprites = Enumerable.Range(0, 99).Select(i => new Sprite()).ToArray();
		Languages.SetField(loaded, "sprites", sprites);
		Player.SendGUI("DeathBall");
		Assert.Equal(99, loaded.ID);
		Assert.Same(sprites[98], loaded.GetComponent<SpriteRenderer>().sprite);

		var quest = new WelrinorQuest();
		quest.tasks.Add(new WelrinorQuestTask { counter = 1, endCounter = 4 });
		// With no active quest the button does nothing. Once one is set, its task counts are
		// completed.
		Player.SendGUI("Complete\nQuest");
		WelrinorSingleton<WelrinorQuestManager>.Instance.ActiveQuest = quest;
		Player.SendGUI("Complete\nQuest");
		Assert.True(quest.IsCompleted());
		// Test Schedule schedules two notifications, each with "5" in its third field, and sets
		// the notifications' test flag.
		Player.SendGUI("Test Schedule");
		Assert.Equal(new[] { "5", "5" }, UM_NotificationController.Instance.Scheduled.Select(n => n[2]));
		Assert.True(WelrinorSingleton<LocalNotifications>.Instance.isTest);

		// After Close the window's buttons no longer act, so Unlock All leaves the level at 11.
		Player.SendGUI("Close");
		Player.SendGUI("Unlock All Level");
		Assert.Equal(11, LevelPlayerPrefs.GetMaxUnlockedLevel());
	}

	[Fact]
	public void TestButtonSendsTheCampaignHitAndKeepsTheTestSwitch()
	{
		TestButton button = Make<TestButton>();
		// On its first frame the button sends one campaign view hit, and the test switch starts
		// off.
		Player.Frame();
		Assert.Equal(new[] { "CampaignView source=source name=campaign" }, SA.Analytics.Google.Manager.Client.SentHits);
		Assert.False(AppConfig.TEST);

		// REAL turns the switch on, unlocks every level, and stores level 7's score as 0, so the
		// -1 default is not returned.
		Player.SendGUI("REAL");
		Assert.True(AppConfig.TEST);
		Assert.Equal(BranchPairSetup.MAXLEVEL, LevelPlayerPrefs.GetMaxUnlockedLevel());
		Assert.Equal(0, PlayerPrefs.GetInt("Score_7", -1));

		// The switch is kept for the next start.
		Player.Reset(Application.persistentDataPath);
		Make<TestButton>();
		Player.Frame();
		Assert.True(AppConfig.TEST);
		Player.SendGUI("TEST");
		Assert.False(AppConfig.TEST);
		Assert.Equal(0, PlayerPrefs.GetInt("test", -1));
	}

	[Fact]
	public void AnimationsDummyAndJsonTestScriptsDoTheirWork()
	{
		TestAnimations animations = Make<TestAnimations>();
		Animator first = Child(animations.transform, "A").gameObject.AddComponent<Animator>();
		Transform hidden = Child(animations.transform, "B");
		hidden.gameObject.SetActive(false);
		Animator second = hidden.gameObject.AddComponent<Animator>();
		// Setting Anim plays it on every child animator, including the inactive one.
		animations.Anim = TestAnimations.AnimationNames.Walk;
		Player.Frame();
		Assert.Equal("Walk", first.playingState);
		Assert.Equal("Walk", second.playingState);
		animations.Anim = TestAnimations.AnimationNames.Death;
		Player.Frame();
		Assert.Equal("Death", second.playingState);

		Make<TestJsonConvert>();
		Player.Frame();
		// The JSON script logs its round trip and no errors.
		Assert.Contains("Log: TestJsonConvert: True : After [1, 2, 3]", logs);
		Assert.DoesNotContain(logs, l => l.StartsWith("Error"));

		WelrinorDialog dialog = Parts.Dialog();
		dialog.panel.gameObject.SetActive(false);
		Make<TestDummy>();
		Player.Frame();
		Assert.Contains("Log: temporaryCachePath= " + Application.temporaryCachePath, logs);
		Assert.Contains("Log: dataPath= " + Application.dataPath, logs);
		// The rating prompt comes after 1 s, then every 5 s.
		foreach (float at in new[] { 1f, 6f, 11f })
		{
			// Each pass stops 0.1 s before the prompt is due at 1, 6 or 11 s, checks it is hidden,
			// then steps 0.2 s past and checks it is shown.
			Player.RunFor(at - 0.1f - Time.time);
			Assert.False(dialog.panel.gameObject.activeSelf);
			Player.RunFor(0.2f);
			Assert.True(dialog.panel.gameObject.activeSelf);
			dialog.panel.gameObject.SetActive(false);
		}
		Assert.Equal("Rate", dialog.buttons[0].GetComponentInChildren<TextMeshProUGUI>(true).text);
		// The Rate button opens the store page built from Communicator.PACKAGE.
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal(new[] { "market://details?id=" + Communicator.PACKAGE }, Application.openedUrls);
	}
}

/// <summary>
/// The cloud configuration tool against a server on 127.0.0.1 that answers the configuration's address with two levels.
/// </summary>
public class CloudConfigToolTests : GameTest, IDisposable
{
	/// <summary>
	/// The server answers only the config's path, with a header and two levels. Every other path
	/// gets null.
	/// </summary>
	readonly TestServer server = new TestServer((path, body) => path == "/GameLevelsConfig.csv" ? System.Text.Encoding.UTF8.GetBytes("level\n1,a\n2,b\n") : null);

	public CloudConfigToolTests()
	{
		// Requests to the level config folder go to the test server for this test class.
		Player.RouteUrl(Communicator.LEVEL_CONFIG_FOLDER_PATH, server.Url);
	}

	public void Dispose()
	{
		// The server is shut down after each test, since xUnit makes a new instance and a new
		// server for each test.
		server.Dispose();
	}

	[Fact]
	public void DownloadsReloadsLocallyAndCopiesTheShippedConfigWithABackup()
	{
		TestLevelsCloudConfig tool = new GameObject("Tool").AddComponent<TestLevelsCloudConfig>();
		// Full logging is needed for the downloader's "downloaded" line that the wait depends on.
		WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.ALL);
		Player.SendGUI("TestCloudnow");
		server.Until(() => logs.Any(l => l.StartsWith("Log: LevelsConfigDownloader: downloaded")));
		// Loading after the download reads the two cloud levels.
		GlobalData.LoadLevelData();
		Assert.Contains("Log: Level data loaded: 2 levels", logs);

		// TestLocalNow reloads the shipped data with MAXLEVEL levels and leaves cloud loading
		// allowed.
		Player.SendGUI("TestLocalNow");
		Assert.Contains("Log: Level data loaded: " + BranchPairSetup.MAXLEVEL + " levels", logs);
		Assert.True(Welrinor.WelrinorSingleton<LevelsConfigDownloader>.Instance.CanLoadFromCloud);

		tool.localFilePath = Path.Combine(Application.persistentDataPath, "S3") + "/";
		string mirror = tool.localFilePath + "levels.example/ref/GameLevelsConfig.csv";
		Directory.CreateDirectory(Path.GetDirectoryName(mirror));
		File.WriteAllText(mirror, "old");
		// CopyS3Local overwrites the mirror with the shipped config and keeps the old content in a
		// backup beside it, named "GameLevelsConfig.csv- " with a suffix.
		Player.SendGUI("CopyS3Local");
		string shipped = Resources.Load<TextAsset>("MapData/GameLevelsConfig").text;
		Assert.Equal(shipped, File.ReadAllText(mirror));
		Assert.Equal("old", File.ReadAllText(Directory.GetFiles(Path.GetDirectoryName(mirror), "GameLevelsConfig.csv- *").Single()));
		// A second copy finds identical files and only logs a warning.
		Player.SendGUI("CopyS3Local");
		Assert.Contains("Warning: Local files are same. No need to copy: " + mirror, logs);
	}
}
