/*
 * Checks each frame whether the screen is wider than tall and raises OrientationChanged only when
 * that result differs from the stored orientation.
 */
using System;
using UnityEngine;

namespace Welrinor
{
    public class DeviceOrientationMonitor : WelrinorSingleton<DeviceOrientationMonitor>
    {
        public enum Orientation
        {
            NONE,
            LANDSCAPE,
            PORTRAIT
        }

        public Orientation orientation;

        public Action OrientationChanged = delegate {};

        void Awake () {
            base.Awake();
            orientation = Orientation.NONE;
            OrientationChanged();
        }

        void SetOrientation (Orientation currentOrientation) {
			if (orientation != currentOrientation) {
				orientation = currentOrientation;
				OrientationChanged ();
			}
		}

		/// <summary>
		/// Equal width and height count as portrait; since orientation starts as NONE, the first
		/// frame always fires the event.
		/// </summary>
		void Update () {
            if (Screen.width > Screen.height) {
                SetOrientation (Orientation.LANDSCAPE);
			} else {
                SetOrientation (Orientation.PORTRAIT);
			}
		}
    }
}
