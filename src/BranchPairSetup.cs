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
}
