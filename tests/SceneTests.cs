/*
 * Checks that the level checks follow the active scene and that SceneLoader fills its progress
 * image while it loads the menu. After LoadScene the test runs one frame before asserting, because
 * the new scene becomes active only then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void LevelChecksFollowTheActiveScene()
	{
		SceneManager.LoadScene(Constants.Levels.MAP);
		Player.Frame();
		Assert.True(Constants.Levels.IsMap());
		Assert.False(Constants.Levels.IsMenu());
		Assert.False(Constants.Levels.IsGame());

		SceneManager.LoadScene(Constants.Levels.GAME);
		Player.Frame();
		Assert.True(Constants.Levels.IsGame());

		SceneManager.LoadScene(Constants.Levels.MENU);
		Player.Frame();
		Assert.True(Constants.Levels.IsMenu());
		Assert.False(Constants.Levels.IsMap());
	}

	[Fact]
	public void SceneLoaderFillsProgressWhileLoadingTheMenu()
	{
		SceneLoader loader = Make<SceneLoader>();
		loader.progressImg = loader.gameObject.AddComponent<Image>();
		Image progress = loader.progressImg;

		var fills = new List<float>();
		Assert.True(Player.RunUntil(() =>
		{
			fills.Add(progress.fillAmount);
			return SceneManager.GetActiveScene().buildIndex == Constants.Levels.MENU;
		}));

		// A new Image's fill starts at 1. The loader then sets 0 and steps by 0.3 each frame until
		// the menu scene is active. After that the loader has been destroyed, which only Unity's
		// overloaded == reports.
		Assert.Equal(new[] { 1f, 0f, 0.3f, 0.6f, 0.9f }, fills);
		Assert.True(loader == null);
	}
}
