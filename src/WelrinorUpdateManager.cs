using System;
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Ticks the enabled WelrinorUpdaters: it calls their WelrinorUpdate every TICK seconds of real time, so that it also
/// runs while the game is paused.
/// </summary>
public class WelrinorUpdateManager : WelrinorSingleton<WelrinorUpdateManager>
{
	const float TICK = 0.25f;

	readonly List<Action> updates = new List<Action>();
	float nextTick;

	public void Initialize()
	{
	}

	public void Register(Action update)
	{
		updates.Add(update);
	}

	public void Unregister(Action update)
	{
		updates.Remove(update);
	}

	void Update()
	{
		if (Time.unscaledTime < nextTick)
			return;
		nextTick = Time.unscaledTime + TICK;
		foreach (Action update in updates.ToArray())
			update();
	}
}
