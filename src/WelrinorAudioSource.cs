using UnityEngine;

/// <summary>
/// The game's sound player on an object: it plays through the object's AudioSource, which Check makes sure is there.
/// </summary>
public class WelrinorAudioSource : MonoBehaviour
{
	public float volume = 1f;
	/// <summary>
	/// What Play with no clip plays.
	/// </summary>
	public AudioClip clip;

	AudioSource source;

	public void Check()
	{
		if (source == null)
			source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
	}

	public void Play()
	{
		Play(clip, volume);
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
		if (source != null)
			source.Stop();
	}
}
