using UnityEngine;
using Welrinor;

/// <summary>
/// The map's level selection.
/// </summary>
public class LevelSelectController : MonoBehaviour
{
	/// <summary>
	/// The level that the last win unlocked, while its unlock is still to be shown on the map.
	/// </summary>
	public static int NewUnlockedLevel;

	/// <summary>
	/// While set, the map opens the play dialog of the queued level by itself.
	/// </summary>
	public static bool needShowPlayDialog;

	/// <summary>
	/// The level waiting to be played from the map; 0 for none.
	/// </summary>
	public static int QueuedLevel;

	/// <summary>
	/// The level is played through a bought level-up.
	/// </summary>
	public static bool UsingLevelUp;

	/// <summary>
	/// The level is being played again for the witch's second attack.
	/// </summary>
	public static bool IsSecondWitchAttack;

	/// <summary>
	/// Queues the level's play dialog for the map to open.
	/// </summary>
	public static void ShowPlayDialog(int level)
	{
		QueuedLevel = level;
		needShowPlayDialog = true;
	}

	/// <summary>
	/// The level the map was last scrolled to.
	/// </summary>
	public static int LastVisit;

	/// <summary>
	/// While set, the map moves the player's icon to the level just unlocked.
	/// </summary>
	public static bool needUpdateMoveSquirrelIcon;

	/// <summary>
	/// The reward of the level just unlocked has been given.
	/// </summary>
	public static bool NewLevelRewardRecieved;

	/// <summary>
	/// While set, the map shows that every level is complete.
	/// </summary>
	public static bool needShowLevelsComplete;

	/// <summary>
	/// Plays the queued level: it becomes the current one and the level scene loads behind the loading screen.
	/// </summary>
	public void PlayGame()
	{
		GlobalData.SetCurrentLevel(QueuedLevel);
		WelrinorSingletonSafe<WelrinorLoading>.Instance.ShowLevelLoadingEffect(WelrinorScene.GAME);
	}
}
