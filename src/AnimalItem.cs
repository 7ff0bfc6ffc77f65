using UnityEngine;

/// <summary>
/// One of the animals on screen.
/// </summary>
public class AnimalItem : MonoBehaviour
{
	public Animals me;
}
