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
	}
}
