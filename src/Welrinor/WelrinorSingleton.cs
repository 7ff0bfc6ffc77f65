using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A service that lives for the whole run: the first read of Instance finds it, or makes a GameObject holding it
	/// that survives scene loads. Quit and pause messages reach the AppIsQuiting and RefreshPause hooks.
	/// </summary>
	public class WelrinorSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static bool HasInstance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				return instance != null;
			}
		}

		public static T Instance
		{
			get
			{
				if (!HasInstance)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}

		void OnApplicationQuit()
		{
			AppIsQuiting();
		}

		/// <summary>
		/// Coming back from the background refreshes the service.
		/// </summary>
		void OnApplicationPause(bool paused)
		{
			if (!paused)
				RefreshPause();
		}

		protected virtual void AppIsQuiting()
		{
		}

		protected virtual void RefreshPause()
		{
		}
	}
}
