using UnityEngine;
using Welrinor;

/// <summary>
/// The game's sound effects, set up in the scene, and sounds played once on objects of their own.
/// </summary>
public class BaseManager : WelrinorSingletonSafe<BaseManager>
{
	public SFXUI sfxUI;

	[System.Serializable]
	public class SFXUI
	{
		public AudioClip button;
	}

	/// <summary>
	/// Plays the clip at the volume on a new object, which goes once the clip has played.
	/// </summary>
	public void CreatePlayAudioObject(AudioClip clip, float volume)
	{
		WelrinorAudioSource audio = new GameObject(clip.name).AddComponent<WelrinorAudioSource>();
		audio.GetComponent<AudioSource>().clip = clip;
		audio.volume = volume;
		audio.Play();
		Destroy(audio.gameObject, clip.length);
	}
}
