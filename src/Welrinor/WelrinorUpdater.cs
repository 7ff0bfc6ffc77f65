using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A component whose WelrinorUpdate runs on WelrinorUpdateManager's tick while it is enabled, for what needs no
	/// update every frame, such as a countdown.
	/// </summary>
	public class WelrinorUpdater : MonoBehaviour
	{
		protected virtual void OnEnable()
		{
			WelrinorSingleton<WelrinorUpdateManager>.Instance.Register(WelrinorUpdate);
		}

		protected virtual void OnDisable()
		{
			if (WelrinorSingleton<WelrinorUpdateManager>.HasInstance)
				WelrinorSingleton<WelrinorUpdateManager>.Instance.Unregister(WelrinorUpdate);
		}

		protected virtual void WelrinorUpdate()
		{
		}
	}
}
