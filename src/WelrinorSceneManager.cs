/*
 * Starts an asynchronous scene load by build index through Unity's SceneManager; Initialize runs
 * no code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;

public class WelrinorSceneManager : WelrinorSingleton<WelrinorSceneManager>
{
	public void Initialize()
	{
	}

	public static AsyncOperation LoadSceneAsync(int buildIndex)
	{
		return SceneManager.LoadSceneAsync(buildIndex);
	}
}
