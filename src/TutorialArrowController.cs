using UnityEngine;

/// <summary>
/// The tutorial's aiming dots (the sprites under it), from the cannon to where the shot goes.
/// </summary>
public class TutorialArrowController : MonoBehaviour
{
	/// <summary>
	/// A colour for each shot, in the order of <see cref="Bubble.ShotColorIndex"/>.
	/// </summary>
	[SerializeField] Color[] dotColors;

	/// <summary>
	/// The dots take the colour of the shot.
	/// </summary>
	public void UpdateDotsColor(int bubbleId)
	{
		foreach (SpriteRenderer dot in GetComponentsInChildren<SpriteRenderer>(true))
			dot.color = dotColors[Bubble.ShotColorIndex(bubbleId)];
	}
}
