/*
 * Gives testers control over level progress. Inspector flags act at startup: freshStart wipes
 * saved prefs in Awake, lockAll clears progress in Start, and unlock or gotoLevel unlock levels
 * after a short delay. When the map scene first loads, the sceneLoaded handler can jump straight
 * into gotoLevel. OnGUI offers a collapsible window that unlocks or locks levels, adds gems, marks
 * a level complete, converts bubbles, finishes quest tasks and schedules test notifications. Most
 * actions write through LevelPlayerPrefs and reload the map scene so it reads the new state.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.SceneManagement;

public class TestLevels : MonoBehaviour {

    /// <summary>
    /// Inspector switches read once at startup; gotoLevel above 0 takes priority over unlockTill.
    /// </summary>
    public bool unlock;
    public int unlockTill;
    public bool lockAll;
    public bool freshStart;
    public int gotoLevel;
    /// <summary>
    /// Set after the first jump so later map loads do not start the level again.
    /// </summary>
    private bool gotoCompleted;

    #region DebugTool
    private bool showDebugControls;
    private Vector2 scrollPosition;
    /// <summary>
    /// Text held by the window's input fields between frames; each is parsed only when its button
    /// is pressed.
    /// </summary>
    private string levels = "0";
    private string coins = "0";

    private string cLevel = "0";
    #endregion

    /// <summary>
    /// Runs before Start, so any unlocking done later writes onto the wiped prefs.
    /// </summary>
    private void Awake() {
        if(freshStart) {
            PlayerPrefs.DeleteAll();
            WelrinorSingleton<DownloadImage>.Instance.Clear();
        }
    }

    private void Start () {
        if (unlock || gotoLevel > 0) {
            // The unlock runs 0.2 seconds after Start through LeanTween; when both gotoLevel and
            // unlockTill are set, only gotoLevel is used as the upper bound.
            LeanTween.delayedCall(0.2f, () => {
                if (gotoLevel > 0)
                    UnlockAllLevels(gotoLevel);
                else
                    UnlockAllLevels(unlockTill);
            });
        }
        // lockAll runs at once, before the delayed unlock, so with both set the unlock wins and
        // levels end up unlocked.
        if (lockAll)
            LockAllLevels();

        // Removing first keeps the handler subscribed at most once; OnDestroy removes it so the
        // static event never calls into a destroyed component.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
	
    private void OnDestroy() {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        // The MAP scene is the one that holds LevelSelectController; gotoCompleted limits the
        // jump to the first load.
        if(!gotoCompleted && scene.buildIndex == Constants.Levels.MAP && gotoLevel > 0 && gotoLevel <= BranchPairSetup.MAXLEVEL) {
            gotoCompleted = true;
            LevelSelectController.LastVisit = gotoLevel;
            UnlockAllLevels(gotoLevel);
            // If no LevelSelectController is found, only LastVisit and the unlock take effect and
            // no game starts.
            LevelSelectController allMapView = FindObjectOfType(typeof(LevelSelectController)) as LevelSelectController;
            if (allMapView != null) {
                LevelSelectController.QueuedLevel = gotoLevel;
                allMapView.PlayGame();
            }
        }
    }

    /// <summary>
    /// Walks down from min(MAXLEVEL, max) to 0, unlocking each level with score 100; with max 5 it
    /// sets levels 5, 4, 3, 2, 1 and 0. The log shows the resulting highest unlocked level and the
    /// elapsed real time.
    /// </summary>
    private void UnlockAllLevels(int max) {
        float now = Time.realtimeSinceStartup;
        Debug.Log("Editor: UnlockAllLevels");
        for(int i = Mathf.Min(BranchPairSetup.MAXLEVEL, max); i >= 0; i--) {
            LevelPlayerPrefs.SetUnlock(i);
            LevelPlayerPrefs.SetScore(i, 100);
        }
        Debug.Log("Editor: " + WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked + " : Done : " + (Time.realtimeSinceStartup - now));
    }

    private void Unlock(int count) {
        // Unlocks from the current highest level up to count more, capped at MAXLEVEL; with max
        // 10 and count 5 it covers 15 down to 10.
        int max = WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked;
        int target = Mathf.Min(BranchPairSetup.MAXLEVEL, max + count );
        for(int i = target; i >= max; i--) {
            LevelPlayerPrefs.SetUnlock(i);
            LevelPlayerPrefs.SetScore(i, 100);
        }
    }

    private void Lock(int count) {
        // Clears from max - count up to max, never below 1, so level 0 stays unlocked; with max
        // 10 and count 3 it clears 7 to 10.
        int max = WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked;
        int target = Mathf.Max(1, max - count);
        for (int i = target; i <= max; i++) {
            LevelPlayerPrefs.DeleteUnlock(i);
            LevelPlayerPrefs.DeleteScore(i);
        }
    }

    /// <summary>
    /// Unlike Lock, this also clears level 0.
    /// </summary>
    private void LockAllLevels() {
        for(int i = 0; i <= BranchPairSetup.MAXLEVEL; i++) {
            LevelPlayerPrefs.DeleteUnlock(i);
            LevelPlayerPrefs.DeleteScore(i);
        }
    }

    #region Debug
    /// <summary>
    /// Collapsed, it draws only a "^" button at the right edge; expanded, the window takes 90% of
    /// the width and 20% of the height, centered. A 1000 by 500 screen gives a 900 by 100 window at
    /// (50, 200).
    /// </summary>
    private void OnGUI () {
        int w = Mathf.RoundToInt(Screen.width * 0.9f);
        int h = Mathf.RoundToInt(Screen.height * 0.2f);
        if(showDebugControls) {
            GUI.Window (0, new Rect(Screen.width/ 2 - w/2, Screen.height / 2 - h/2, w, h), TesterToolWindow, "Tester Tool");
        } else {
            if(GUI.Button(new Rect(Screen.width - Screen.width / 8, Screen.height / 2 - h/36, Screen.width / 8, Screen.height / 18), "^")) {
                showDebugControls = true;
            }
        }
    }

	private void TesterToolWindow(int windowId) {
        // Every button uses an eighth of the screen width and an eighteenth of its height; the
        // vertical groups sit side by side in one horizontal row.
        int w = Mathf.RoundToInt(Screen.width / 8);
        int h = Mathf.RoundToInt(Screen.height / 18);
		GUILayout.BeginHorizontal();
        GUILayout.BeginVertical(GUILayout.Width(w), GUILayout.Height(h * 3));
        if(GUILayout.Button("Unlock All Level", GUILayout.Width(w), GUILayout.Height(h))) {
			UnlockAllLevels(BranchPairSetup.MAXLEVEL);
		}
        if(GUILayout.Button("Lock All Level", GUILayout.Width(w), GUILayout.Height(h))) {
			LockAllLevels();
		}
        GUILayout.EndVertical();

        GUILayout.BeginVertical(GUILayout.Width(w), GUILayout.Height(h * 3));
        levels = GUILayout.TextField(levels, GUILayout.Width(w), GUILayout.Height(h));
        if(GUILayout.Button("Unlock Till", GUILayout.Width(w), GUILayout.Height(h))) {
            // Text that fails to parse leaves the count at 0. All progress is cleared before
            // Unlock is called with one less than the typed number.
            int countLevel = 0;
            int.TryParse(levels, out countLevel);
            LockAllLevels();
            Unlock(countLevel - 1);
            UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.Levels.MAP);
        }
        if(GUILayout.Button("Unlock +", GUILayout.Width(w), GUILayout.Height(h))) {
			int countLevel = 0;
			int.TryParse(levels, out countLevel);
			Unlock(countLevel);
            UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.Levels.MAP);
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical(GUILayout.Width(w), GUILayout.Height(h * 2));
		coins = GUILayout.TextField(coins, GUILayout.Width(w), GUILayout.Height(h));
		// The amount goes to AddGems under ReasonLabel.Unknown; unparsable text adds 0.
		if(GUILayout.Button("Add Coins", GUILayout.Width(w), GUILayout.Height(h))) {
			int iCoins = 0;
			int.TryParse(coins, out iCoins);
            WelrinorSingleton<GiftManager>.Instance.AddGems(iCoins, ReasonLabel.Unknown);
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical(GUILayout.Width(w), GUILayout.Height(h * 2));
        cLevel = GUILayout.TextField(cLevel, GUILayout.Width(w), GUILayout.Height(h));
        // Simulates finishing the typed level: score 20000, the next level unlocked, and the map
        // flags set for the move and reward steps. NewUnlockedLevel is capped at MAXLEVEL, and
        // needShowLevelsComplete is true only for the last level; with MAXLEVEL 100 and level 100,
        // 101 > 100 gives true.
        if (GUILayout.Button("Please\nComplete\nLevel", GUILayout.Width(w), GUILayout.Height(h))) {
            int level = 0;
            int.TryParse(cLevel, out level);
            GlobalData.SetCurrentLevel(level);
            LevelSelectController.LastVisit = level;
            LevelPlayerPrefs.SetScore(level, 20000);
            LevelPlayerPrefs.SetUnlock(level + 1);
            LevelSelectController.NewUnlockedLevel = Mathf.Min(level + 1, BranchPairSetup.MAXLEVEL);
            LevelSelectController.needUpdateMoveSquirrelIcon = true;
            LevelSelectController.NewLevelRewardRecieved = false;
            LevelSelectController.needShowLevelsComplete = level + 1 > BranchPairSetup.MAXLEVEL;
            UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.Levels.MAP);
        }
        GUILayout.EndVertical();

        // The button call comes first in the condition so it is drawn every frame; the conversion
        // runs only when a GameplayController exists in the scene.
        if (GUILayout.Button("DeathBall", GUILayout.Width(w), GUILayout.Height(h)) && WelrinorSingletonScene<GameplayController>.HasInstance) {
            WelrinorSingletonScene<GameplayController>.Instance.ConvertToBoostBubble(99);
		}

        // Marks each task of the active quest as done by setting its counter to endCounter.
        if (GUILayout.Button("Complete\nQuest", GUILayout.Width(w), GUILayout.Height(h)) 
            && WelrinorSingleton<WelrinorQuestManager>.HasInstance) {
            foreach(WelrinorQuestTask e in WelrinorSingleton<WelrinorQuestManager>.Instance.ActiveQuest.tasks)
                e.counter = e.endCounter;
        }

        // Switches LocalNotifications into test mode and initializes it before scheduling, so both
        // notifications use the test setup.
        if (GUILayout.Button("Test Schedule", GUILayout.Width(w), GUILayout.Height(h))) {
            WelrinorSingleton<LocalNotifications>.Instance.isTest = true;
            WelrinorSingleton<LocalNotifications>.Instance.Initialize();
            WelrinorSingleton<LocalNotifications>.Instance.ScheduleFullLife(5);
            WelrinorSingleton<LocalNotifications>.Instance.ScheduleSpinWheel(5);
        }
        // Collapses the window back to the "^" button on the next OnGUI.
        if (GUILayout.Button("Close", GUILayout.Width(w), GUILayout.Height(h))) {
            showDebugControls = false;
        }

        GUILayout.EndHorizontal();
	}

    #endregion

}
