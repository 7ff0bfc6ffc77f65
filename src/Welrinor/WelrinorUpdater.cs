using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A component whose WelrinorUpdate runs every TICK seconds of real time through WelrinorUpdateManager while it is
	/// enabled, for what needs no update every frame, such as a countdown.
	/// </summary>
	public class WelrinorUpdater : MonoBehaviour, IUpdate
	{
		const float TICK = 0.25f;

		int? updaterIndex;

		protected virtual void OnEnable()
		{
			updaterIndex = WelrinorUpdateManager.Register(this, TICK);
		}

		protected virtual void OnDisable()
		{
			updaterIndex = WelrinorUpdateManager.DeRegister(updaterIndex);
		}

		void IUpdate.WelrinorUpdate()
		{
			WelrinorUpdate();
		}

		protected virtual void WelrinorUpdate()
		{
		}
	}
}
