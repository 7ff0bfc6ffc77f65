using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The game's sounds, in groups, and a player for a sound that no object of its own plays.
/// </summary>
public class BaseManager : WelrinorSingletonSafe<BaseManager>
{
	[Serializable]
	public class SFXUI
	{
		public AudioClip button;
	}

	[Serializable]
	public class SFXIngame
	{
		public AudioClip[] victory;
		public AudioClip gameOver;
		public AudioClip minusBubbleSound;
	}

	[Serializable]
	public class SFXCharacter
	{
		public AudioClip aim;
		public AudioClip birdRescured;
		public AudioClip bubbleHit;
		public AudioClip bubbleMiss;
	}

	/// <summary>
	/// An enemy's sounds; extra holds its breath, fire, power and second idle, in that order.
	/// </summary>
	[Serializable]
	public class SFXEnemy
	{
		public AudioClip entry;
		public AudioClip hit;
		public AudioClip die;
		public AudioClip happy;
		public AudioClip win;
		public AudioClip gContinue;
		public AudioClip[] extra;
	}

	[Serializable]
	public class SFXReward
	{
		public AudioClip coinAdded;
	}

	[Serializable]
	public class SFXRescueBirds
	{
		public AudioClip release;
		public AudioClip[] flying;
		public AudioClip landed;
		public AudioClip speech;
	}

	public SFXUI sfxUI;
	public SFXIngame ingameEffect;
	public SFXCharacter sfxCharacter;
	public SFXEnemy sfxBoss;
	public SFXEnemy sfxMiniBoss;
	public SFXEnemy sfxMinions;
	public SFXReward sfxReward;
	public SFXRescueBirds sfxRescueBirds;

	/// <summary>
	/// Plays the sound on an object of its own, which goes once the sound has played.
	/// </summary>
	public void CreatePlayAudioObject(AudioClip clip, float volume = 1f)
	{
		var audio = new GameObject(clip.name).AddComponent<WelrinorAudioSource>();
		audio.Play(clip, volume);
		Destroy(audio.gameObject, clip.length);
	}
}
