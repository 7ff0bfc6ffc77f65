// Stand-in for Unity's audio source: it keeps the clip and volume it plays at; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
