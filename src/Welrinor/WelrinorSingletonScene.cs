using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// The instance that belongs to the loaded scene: it is never made on demand, and it is gone once its scene unloads.
	/// </summary>
	public class WelrinorSingletonScene<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static bool HasInstance
		{
			get { return Instance != null; }
		}

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				return instance;
			}
		}

		/// <summary>
		/// The instance goes with its scene; the next scene's is looked up afresh.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if (instance == this as T)
				instance = null;
		}
	}
}
