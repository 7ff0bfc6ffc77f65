using UnityEngine;

/// <summary>
/// The menu that offers to go on with a lost level.
/// </summary>
public class ContinueUI : MonoBehaviour
{
	/// <summary>
	/// A level starts: the menu stays away until the level is lost.
	/// </summary>
	public void LevelStarted()
	{
		gameObject.SetActive(false);
	}
}
