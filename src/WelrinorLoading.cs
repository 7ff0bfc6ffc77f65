using UnityEngine;
using Welrinor;

/// <summary>
/// The loading screen. Once shown it stays across scene loads, and reports complete when its loading animation has
/// run for LOADING_TIME seconds.
/// </summary>
public class WelrinorLoading : WelrinorSingletonSafe<WelrinorLoading>
{
	public const float LOADING_TIME = 4f;

	public bool isLoadingComplete;

	public void Show()
	{
		DontDestroyOnLoad(gameObject);
		gameObject.SetActive(true);
		isLoadingComplete = false;
		LeanTween.cancel(gameObject);
		LeanTween.delayedCall(gameObject, LOADING_TIME, () => isLoadingComplete = true);
	}

	public void Hide()
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(false);
	}
}
