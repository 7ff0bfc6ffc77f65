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
}
