/*
 * Keeps a particle system animating while Time.timeScale is zero, stepping it manually by unscaled
 * frame time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledParticleSystem : MonoBehaviour
{
	ParticleSystem ps;

	void Awake()
	{
		ps = GetComponent<ParticleSystem>();

		if (Time.timeScale == 0.0f && Application.isPlaying)
		{
			ps.Simulate(0.0f, true, true);
		}
	}

	void Update()
	{
		if (Time.timeScale == 0.0f && Application.isPlaying)
		{
			ps.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
