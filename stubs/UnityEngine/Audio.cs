// Stand-in for Unity's AudioSource: it keeps the clip it plays, how loud and whether it loops; a clip that does not
// loop stops playing once its length has passed in real time, whatever the time scale. Nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float startTime;
		bool playing;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startTime < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }
	}
}
