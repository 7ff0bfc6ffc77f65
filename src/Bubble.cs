using UnityEngine;

/// <summary>
/// A bubble of the board.
/// </summary>
public class Bubble : MonoBehaviour
{
	/// <summary>
	/// Draws the bubble's sprites at that order of their layer.
	/// </summary>
	public void UpdateRenderingOrder(int order)
	{
		foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
			sprite.sortingOrder = order;
	}
}
