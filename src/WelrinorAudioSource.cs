using UnityEngine;

/// <summary>
/// The game's sound player on an object: it plays through the object's AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class WelrinorAudioSource : MonoBehaviour
{
	[SerializeField] float playVolume = 1f;

	AudioSource source;

	/// <summary>
	/// The volume its own clip plays at; setting it sets the AudioSource's too, so a fade is heard while a clip plays.
	/// </summary>
	public float volume
	{
		get { return playVolume; }
		set
		{
			playVolume = value;
			Check();
			source.volume = value;
		}
	}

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
