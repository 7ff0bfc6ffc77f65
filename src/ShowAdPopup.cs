using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Runs the opening of the map's newly unlocked gate: the map does not scroll while the gate opens.
/// </summary>
public class ShowAdPopup : WelrinorSingletonSafe<ShowAdPopup>
{
	/// <summary>
	/// Starts the opening; what it returns is called once the gate is open.
	/// </summary>
	public Action SetUnlockingFunction(Action unlocking)
	{
		TouchScroller.Enabled = false;
		unlocking();
		return () => TouchScroller.Enabled = true;
	}
}
