/*
 * Drives a Loader through start-up in a simulated player and checks the order of its effects. It
 * checks which singletons exist at once, when the loading screen shows, which scenes load by build
 * index, when billing and the game service start, and when the home screen appears. A second test
 * makes a Loader again after a reset that is given the persistent data path, and expects the
 * second one not to report a new installation.
 */
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;
using Xunit;

public class LoaderTests : GameTest
{
	[Fact]
	public void StartLoadsScenesInOrderStartsServicesAndShowsHomeAfterLoading()
	{
		var loaded = new List<int>();
		// Each scene's build index is recorded as it finishes loading, so the later asserts check
		// both which scenes loaded and their order.
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.buildIndex);
		// Scene 3 is registered to create a HomeCanvas object, so the home screen only appears
		// once that scene has loaded.
		Player.RegisterScene(3, () => new GameObject("HomeCanvas", typeof(HomeCanvas)));

		Loader loader = Make<Loader>();

		Assert.True(WelrinorSingleton<LocalAnalytics>.HasInstance);
		Assert.True(WelrinorSingleton<FacebookManager>.HasInstance);
		Assert.False(WelrinorSingleton<BillingManager>.HasInstance);

		Player.Frame();
		Assert.True(WelrinorSingletonSafe<WelrinorLoading>.Instance.gameObject.activeSelf);

		Assert.True(Player.RunUntil(() => WelrinorSingleton<BillingManager>.HasInstance));
		Assert.Equal(new[] { 1 }, loaded);
		Assert.Equal(UM_ConnectionState.UNDEFINED, Singleton<UM_GameServiceManager>.Instance.ConnectionState);

		Assert.True(Player.RunUntil(() => Singleton<UM_GameServiceManager>.Instance.ConnectionState != UM_ConnectionState.UNDEFINED));
		Assert.Equal(new[] { 1, 2 }, loaded);
		Assert.False(WelrinorSingleton<LoginManager>.Instance.IsConnected);

		Assert.True(Player.RunUntil(() => loaded.Count == 3));
		Player.Frame();
		HomeCanvas home = Object.FindObjectOfType<HomeCanvas>();
		Assert.Null(home);
		Assert.False(WelrinorSingletonSafe<WelrinorLoading>.Instance.isLoadingComplete);

		Assert.True(Player.RunUntil(() => WelrinorSingletonSafe<WelrinorLoading>.Instance.isLoadingComplete));
		Assert.False(WelrinorSingletonSafe<WelrinorLoading>.Instance.gameObject.activeSelf);
		Assert.NotNull(Object.FindObjectOfType<HomeCanvas>());
		Assert.True(Time.time >= WelrinorLoading.LOADING_TIME);

		// Unity's overloaded equality treats a destroyed object as null, and Assert.Null would not
		// see that. The loader must still exist here and be gone one frame later.
		Assert.True(loader != null);
		Player.Frame();
		Assert.True(loader == null);
		Assert.Equal(new[] { 1, 2, 3 }, loaded);
	}

	[Fact]
	public void SecondStartIsNotANewInstallation()
	{
		Assert.True(Make<Loader>().IsNewInstallation);

		Player.Reset(Application.persistentDataPath);
		Assert.False(Make<Loader>().IsNewInstallation);
	}
}
