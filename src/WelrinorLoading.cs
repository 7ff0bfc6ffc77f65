using System.Collections;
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

	/// <summary>
	/// Shows the loading screen and loads the scene behind it; the screen goes once the scene is in and the loading
	/// has run its time.
	/// </summary>
	public void ShowLevelLoadingEffect(WelrinorScene scene)
	{
		Show();
		StartCoroutine(LoadScene(scene));
	}

	IEnumerator LoadScene(WelrinorScene scene)
	{
		AsyncOperation loading = WelrinorSceneManager.LoadSceneAsync((int)scene);
		yield return new WaitUntil(() => loading.isDone && isLoadingComplete);
		Hide();
	}
}
