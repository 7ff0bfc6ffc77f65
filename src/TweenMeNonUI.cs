using System;
using UnityEngine;

/// <summary>
/// Shows an object by scaling it up from nothing, and closes it by scaling it back down, in real time, so that it
/// also runs while the game is paused.
/// </summary>
public class TweenMeNonUI : MonoBehaviour
{
	public float time = 0.3f;

	public void Show(Action onComplete = null)
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, time).setUseEstimatedTime(true).setOnComplete(() =>
		{
			if (onComplete != null)
				onComplete();
		});
	}

	public void Close(Action onComplete = null)
	{
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.zero, time).setUseEstimatedTime(true).setOnComplete(() =>
		{
			if (onComplete != null)
				onComplete();
		});
	}

	public void CloseDisable()
	{
		Close(() => gameObject.SetActive(false));
	}
}
