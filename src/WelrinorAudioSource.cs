using UnityEngine;

/// <summary>
/// The game's sound player on an object: it plays through the object's AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class WelrinorAudioSource : MonoBehaviour
{
	public float volume = 1f;

	AudioSource source;

	/// <summary>
	/// Finds the AudioSource it plays through.
	/// </summary>
	public void Check()
	{
		if (source == null)
			source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the AudioSource's own clip at this volume.
	/// </summary>
	public void Play()
	{
		Check();
		Play(source.clip, volume);
	}

	public void Play(AudioClip clip, float volume = 1f, bool loop = false)
	{
		Check();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}

	public void Stop()
	{
		Check();
		source.Stop();
	}
}
