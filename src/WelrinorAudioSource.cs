using UnityEngine;

/// <summary>
/// The game's sound player on an object.
/// </summary>
public class WelrinorAudioSource : MonoBehaviour
{
	public float volume = 1f;
}
