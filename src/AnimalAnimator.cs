using UnityEngine;

/// <summary>
/// One of the animals that walk across the scene, and its walk animation.
/// </summary>
public class AnimalAnimator : MonoBehaviour
{
	public Animals me;

	public void StartAnim()
	{
		GetComponentInChildren<Animator>(true).enabled = true;
	}

	public void StopAnim()
	{
		GetComponentInChildren<Animator>(true).enabled = false;
	}
}
