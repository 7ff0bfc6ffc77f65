using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A service that lives for the whole run: the first read of Instance finds it, or makes a GameObject holding it
	/// that survives scene loads. Quit and pause messages reach the AppIsQuiting and RefreshPause hooks.
	/// </summary>
	public class WelrinorSingleton<T> : WelrinorSingletonSafe<T> where T : MonoBehaviour
	{
		public static new T Instance
		{
			get
			{
				if (!HasInstance)
					DontDestroyOnLoad(WelrinorSingletonSafe<T>.Instance.gameObject);
				return WelrinorSingletonSafe<T>.Instance;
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
