// Stand-in for UnityEngine.SceneManagement: scenes by build index, switched by Player.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public Scene(int buildIndex) { this.buildIndex = buildIndex; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// A plain field here, unlike Unity's event, so assigning it with = replaces every handler
		/// already added.
		/// </summary>
		public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(Player.ActiveScene); }

		public static void LoadScene(int sceneBuildIndex) { Player.LoadScene(sceneBuildIndex, false); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Player.LoadScene(sceneBuildIndex, true); }
	}
}
