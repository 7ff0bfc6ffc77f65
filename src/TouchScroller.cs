using UnityEngine;

/// <summary>
/// Scrolls the map by touch; while Enabled is off the map does not scroll.
/// </summary>
public class TouchScroller : MonoBehaviour
{
	public static bool Enabled = true;
}
