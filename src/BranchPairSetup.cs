using UnityEngine;

/// <summary>
/// The map's layout of levels.
/// </summary>
public class BranchPairSetup : MonoBehaviour
{
	/// <summary>
	/// The last level of the map; GameLevelsConfig has a row for each level up to it.
	/// </summary>
	public const int MAXLEVEL = 2000;

	/// <summary>
	/// Forgets the map's layout values before the map is built again; none is kept between visits yet.
	/// </summary>
	public static void ResetAllValue()
	{
	}
}
