using UnityEngine;

/// <summary>
/// One of the creatures that fly over the level; its art and Animator are on its children.
/// </summary>
public class AnimalItem : MonoBehaviour
{
	public Animals me;
}
