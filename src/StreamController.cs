/*
 * Sets the particle system's start lifetime once on Awake, between maxStartLifeTime at factor 0
 * and minStartLifeTime at factor 1, with the factor from WelrinorUILib.GetMyLerpResolution clamped
 * to 0..1 by Mathf.Lerp.
 */
using UnityEngine;
using Welrinor;

public class StreamController : MonoBehaviour {

    [SerializeField] float maxStartLifeTime;
    [SerializeField] float minStartLifeTime;

    // Use this for initialization
    void Awake ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        ps.startLifetime = Mathf.Lerp(maxStartLifeTime, minStartLifeTime, WelrinorUILib.GetMyLerpResolution());
	}
}
