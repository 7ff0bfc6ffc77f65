/*
 * Runs a timed gate-opening sequence on Start. The Animator starts disabled. After OPEN_TIME the
 * light prefab spawns, and after LIGHT_MAGIC_TIME the Animator is enabled and the unlock sound
 * plays. After another OPEN_TIME the child prefab spawns, 5.2 s in total.
 */
using UnityEngine;
using System.Collections;

public class GateOpening : MonoBehaviour
{
	public PrefabSpawner lightSpawner;
	public PrefabSpawner childSpawner;

	public WelrinorAudioSource unlock;
	public WelrinorAudioSource opening;

	public const float LIGHT_MAGIC_TIME = 1.2f;
	public const float OPEN_TIME = 2f;

	private Animator anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		anim.enabled = false;

		StartCoroutine(Animating());
	}

	private IEnumerator Animating()
	{
		yield return new WaitForSeconds(OPEN_TIME);

		lightSpawner.Spawn();

		yield return new WaitForSeconds(LIGHT_MAGIC_TIME);

		GetComponent<Animator>().enabled = true;
		unlock.Play();

		yield return new WaitForSeconds(OPEN_TIME);

		childSpawner.Spawn();
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}
}
