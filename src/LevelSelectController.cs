using UnityEngine;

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
}
