using UnityEngine;

/// <summary>
/// The game's sound player on an object: it plays the clip of the object's AudioSource at its volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class WelrinorAudioSource : MonoBehaviour
{
	public float volume = 1f;

	public void Play()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		source.Play();
	}
}
