using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A screen-level object: Instance finds the one the loaded scenes hold, or makes one when there is none. Unlike
	/// WelrinorSingleton, a made one is not kept across scene loads unless it keeps itself.
	/// </summary>
	public class WelrinorSingletonSafe<T> : MonoBehaviour where T : MonoBehaviour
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
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}

		/// <summary>
		/// The first of its kind to wake is the instance.
		/// </summary>
		protected virtual void Awake()
		{
			if (instance == null)
				instance = this as T;
		}
	}
}
