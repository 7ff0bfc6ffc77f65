/*
 * Runs the in-game scene's UI. It opens and closes the pause, continue, lose and win menus, tweens
 * the top and bottom HUD panels, and switches the settings and booster controls on or off, forcing
 * them off on bonus levels. Two bool fields record whether each panel is shown, and ShowPanel
 * reads and flips them so Show or Close is sent only on a change. Navigation either spends a life
 * and reloads the game scene or resets level values and loads home, and quitting asks for
 * confirmation unless lives are infinite.
 */
using System;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class GameSceneController : WelrinorSingletonScene<GameSceneController>
{
	void OnEnable()
	{
		// Runs each time the object is enabled and relies on ContinueMenu being assigned in the
		// inspector.
		ContinueMenu.GetComponent<ContinueUI> ().LevelStarted ();
	}

	public Sprite exitDialogSprite;
	public GameObject PauseMenu;
	public GameObject WinMenu;
	public GameObject ContinueMenu;
	public GameObject LoseMenu;
	public Button settingButton;
	[SerializeField]
	private GameObject scoreObj;
	[SerializeField]
	private GameObject birdCountObj;
	[SerializeField]
	private CanvasGroup boostCanvasGroup;
	[SerializeField]
	private Canvas hudCanvas;
	[SerializeField]
	private Canvas levelUpButton;
	[SerializeField]
	private Canvas levelupCircle;
	[SerializeField]
	private TweenMe topPanel;
	[SerializeField]
	private TweenMe bottomPanel;
	[SerializeField]
    private GridLayoutGroup boosterBar;
	[SerializeField]
	private CanvasGroup bottomCanvasGroup;
    [SerializeField]
    private ProgressBar_Controller lanternFill;
    [SerializeField]
    private GameObject[] boostButtons;
    [SerializeField]
	private Material lockMaterial;
	/// <summary>
	/// Both flags start false, so the first ShowPanel(true) for either panel always tweens it in.
	/// </summary>
	private bool isBottomPanelActive;
	private bool isTopPanelActive;

	public bool EnableBottomPanel
	{
		set
		{
			// On bonus levels the value becomes false whatever the caller passes, so settings and
			// boost buttons stay disabled there. The lantern is refreshed on every set.
			value = GlobalData.IsBonusLevel() ?  false : value;
			settingButton.interactable = value;
			EnableBoostButtons = value;
            updateLantern();
        }
	}



	public bool EnableBoostButtons
	{
		set
		{
			if (boostCanvasGroup != null)
			{
				value = GlobalData.IsBonusLevel() ? false : value;
				var boost = WelrinorSingleton<UnlockManager>.Instance.ToUnlockBoost(GlobalData.GetCurrentLevel());
				// Boosts also stay non-interactive when the boost from ToUnlockBoost for the
				// current level reports IsGameplayBoost.
				boostCanvasGroup.interactable = boost.IsGameplayBoost() ? false : value;
			}
		}
	}



    public bool EnableBottomPanelRaycast
	{
		set
		{
			if (bottomCanvasGroup != null) 
		{
				bottomCanvasGroup.blocksRaycasts = value;
			}
			if (settingButton != null) 
		{
				// The settings button's escape handler is toggled together with the raycasts, so
				// turning raycasts off also disables it.
				settingButton.GetComponent<WelrinorEscapeButton>().enabled = value;
			}
		}
	}



    public void PauseGame(bool isGamePased)
	{
		if (!isGamePased) 
		{
			GameplayController.Instance.OnGamePause(false);
			settingButton.interactable = true;
		}
		else
		{
			GameplayController.Instance.OnGamePause(true);
			settingButton.interactable = false;
		}
	}


	public void RestartLevelForBabyWitch()
    {
        WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(WelrinorScene.GAME);
    }

	public void QuitAndRestartGameUsingLife()
	{
		// With infinite life this restarts at once; otherwise it restarts only after the player
		// picks yes.
		ShowQuitDialog( RestartGameUsingLife );
	}


    public void QuitAndGoHome()
    {
        ShowQuitDialog(GoToHomeScene);
    }

	public void RestartGameUsingLife()
	{
		// With no lives left, the life shop opens and nothing is spent or reloaded. The two
		// level-select flags are cleared before the reload so the new attempt starts without them.
		if (ItemManager.Lifes > 0)
		{
			WelrinorSingleton<ItemManager>.Instance.SpendLife(1);
			LevelSelectController.UsingLevelUp = false;

			LevelSelectController.IsSecondWitchAttack = false;

            WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(WelrinorScene.GAME);
        }
        else
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP);
		}
	}

	public void CloseWinMenu() {
		GoToHomeScene ();
	}

	public void NextLevel()
	{
		// The next level's play dialog is requested only when a gameplay instance exists, allows
		// it, and the current level is below MAXLEVEL. The home scene loads either way.
		if(GameplayController.HasInstance && GameplayController.Instance.canPlayNextLevel && GlobalData.GetCurrentLevel() < BranchPairSetup.MAXLEVEL)
		{
			LevelSelectController.ShowPlayDialog(GlobalData.GetCurrentLevel() + 1);
		}

		GoToHomeScene();
	}


	public void GoToHomeScene()
    {
        // Level values and the selected booster are cleared before the home load starts.
        BranchPairSetup.ResetAllValue();
        WelrinorSingleton<BoostManager>.Instance.ClearSelectedBooster();
		WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(WelrinorScene.HOME);
    }
		
    private void Start()
    {
		// Level 1 hides the bird counter. The bottom panel then starts with raycasts and its
		// escape button off until EnableBottomPanelRaycast is set true.
		if ( GlobalData.GetCurrentLevel() == 1)
				{
			birdCountObj.SetActive (false);
		}
		
        EnableBottomPanelRaycast = false;
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (WelrinorSingleton<WelrinorIosRecorder>.HasInstance)
        {
            WelrinorSingleton<WelrinorIosRecorder>.Instance.StopRec();
        }
    }

    void ShowQuitDialog(Action onQuit)
    {
        if(WelrinorSingleton<ItemManager>.Instance.HasInfiniteLife)
        {
            onQuit();
            return;
        }
        string yes = TextStrings.Get(Localization.rowIds.ID_YES);
        WelrinorDialog box = WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowExitDialog(
            TextStrings.Get(Localization.rowIds.ID_LEVEL_QUIT_DESC), 
            TextStrings.Get(Localization.rowIds.ID_LEVEL_QUIT_TITLE), 
            yes, TextStrings.Get(Localization.rowIds.ID_NO), false, exitDialogSprite);
        box.Closed += delegate(string buttonText) {
            // Closed passes the pressed button's text. Only a match with the localized yes string
            // runs onQuit, so any other way of closing does nothing.
            if(buttonText == yes)
            {
                onQuit();
            }
        };        
    }

	public void EnableScoreBoard(bool enable)
	{
		scoreObj.SetActive (enable);
		birdCountObj.SetActive (enable);
	}

	public void SetHudCanvasLayer(string sortingLayerName = "Default", int sortingOrder = 25 )
	{
		hudCanvas.sortingLayerName = sortingLayerName;
		hudCanvas.sortingOrder = sortingOrder;
		levelUpButton.sortingLayerName = sortingLayerName;
		// With the default order 25, the level-up button gets 28 and the circle 29. For any other
		// order, for example 10, both get 11.
		levelUpButton.sortingOrder = sortingOrder + ( ( sortingOrder == 25 ) ? 3 : 1 );
		levelupCircle.sortingLayerName = sortingLayerName;
		levelupCircle.sortingOrder = sortingOrder + ( ( sortingOrder == 25 ) ? 4 : 1 );
	}

	public void ShowBottomPanel( bool show , bool tween )
	{
		if ( tween)
		{
			ShowPanel(show, ref bottomPanel, ref isBottomPanelActive);
		}
		else
		{
			// This path sets the panel active directly and leaves isBottomPanelActive unchanged.
			bottomPanel.gameObject.SetActive(show);
		}
	}

	public void ShowTopPanel(bool show, bool tween )
	{
		if( tween )
		{
			ShowPanel(show, ref topPanel, ref isTopPanelActive);
		}
		else
		{
			topPanel.gameObject.SetActive(show);
		}
	}

	public void ShowContinueMenu(bool show)
	{
		ContinueMenu.SetActive(show);
        // Both panels hide while the continue menu shows and return when it hides. Score elements
        // stay visible either way.
        ManageHud(!show, !show, true);
	}
	
	public void ShowLoseMenu(bool show)
	{
		LoseMenu.SetActive (show);
		// Panels and score are hidden even when show is false, so ShowLoseMenu(false) does not
		// bring the HUD back.
		ManageHud(false, false, false);

    }

	public void ShowWinMenu(bool show)
	{
		WinMenu.SetActive (show);
		ManageHud(false, false, true);
	}

    public void ManageHud(bool showBottomPanel, bool showTopPanel, bool showScoreElements)
    {
		ShowPanel(showBottomPanel, ref bottomPanel, ref isBottomPanelActive);
		ShowPanel(showTopPanel, ref topPanel, ref isTopPanelActive);
		scoreObj.SetActive (showScoreElements);
		birdCountObj.SetActive (showScoreElements);
    }

	public void ShowPanel( bool show, ref TweenMe panel, ref bool isActive )
	{
        // Repeated requests for the same state call neither Show nor Close.
        if ( show )
		{
			if ( !isActive )
			{
				isActive = true;
                panel.Show(null);
			}
		}
		else if ( isActive )
		{
			isActive = false;
			panel.Close();
		}
	}

    public Vector2 UnlockedBoosterPosition(BoostType boostType, Transform darkBGParent)
	{
		int buttonIndex = GetBoostButtonIndex(boostType);

		boosterBar.enabled = false;
		// The child index is offset by one, so child 0 is skipped. For example, Fireball maps to 2
		// and reads child 3.
		Transform button = boosterBar.transform.GetChild(buttonIndex+1);
		return new Vector2 (button.position.x,button.position.y);
	}

	public int GetBoostButtonIndex(BoostType boostType)
	{
		// Bomb is 0, Magic 1, Fireball 2, and every other type 3.
		return (boostType == BoostType.Bomb)		? 0 : 
			   (boostType == BoostType.Magic)	    ? 1 :
			   (boostType == BoostType.Fireball) ? 2 : 
												   3 ;
	}

    public void updateLantern() 
	{		
			float maxCount = AppConfig.burstCount;
			// maxCount is a float, so the division keeps fractions. For example, 3 bursts with a
			// burstCount of 12 gives 0.25.
			float fillAmount = GameplayController.Instance.brustBubbleCount/ maxCount;
		lanternFill.CurValue = fillAmount;
	}		

	public void GrayoutBoost(BoostType unlockBoost)
	{
		// Uses the same mapping as GetBoostButtonIndex. Every other button gets lockMaterial on
		// all its child Images, so only the chosen boost keeps its normal look.
		var index = (unlockBoost == BoostType.Bomb)		? 0 : 
					(unlockBoost == BoostType.Magic)	? 1 :
					(unlockBoost == BoostType.Fireball) ? 2 : 
														  3 ;
		for(int i=0; i<boostButtons.Length; i++)
		{
			if(i==index)
				continue;

			var images = boostButtons[i].GetComponentsInChildren<Image>();
			for(int j=0; j<images.Length; j++)
				images[j].material = lockMaterial;
				
		}
	}
}
