/*
 * Fades an audio source's volume linearly between two values over a set time, measured in unscaled
 * time so the time scale does not slow or stop it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class TweenVolume : MonoBehaviour {

    [SerializeField] WelrinorAudioSource audioSource;
    [SerializeField] float delay;
    [SerializeField] float duration;

    float startVol;
    float endVol;
    float startTime;
    bool isTweeening;

    // Use this for initialization
    void Awake()
    {
        // Falls back to a source on this object when none is assigned.
        if (audioSource == null)
        {
            audioSource = GetComponent<WelrinorAudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isTweeening)
        {
            // Fading 0 to 1 over 2 seconds gives 0.25 after 0.5 seconds; the clamp makes the last
            // frame land exactly on duration.
            float interval = Mathf.Min(Time.unscaledTime - startTime, duration);
            audioSource.volume = Mathf.Lerp(startVol, endVol, interval / duration);
            if (interval == duration)
            {
                isTweeening = false;
                // Sets the exact target when the fade ends.
                audioSource.volume = endVol;
            }
        }
    }


    public void StartTween(float from, float to, float d)
    {
        startTime = Time.unscaledTime;
        audioSource.volume = from;
        startVol = from;
        endVol = to;
        duration = d;
        isTweeening = true;
    }


}
