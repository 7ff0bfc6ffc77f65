using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrinor;

/// <summary>
/// Updates what registers with it at the interval each asks for, in real time, so that it runs while the game is
/// paused too.
/// </summary>
public class WelrinorUpdateManager : WelrinorSingleton<WelrinorUpdateManager>
{
	class Updater
	{
		public IUpdate target;
		public float interval, next;
	}

	readonly Dictionary<int, Updater> updaters = new Dictionary<int, Updater>();
	int lastIndex;

	public void Initialize()
	{
	}

	/// <summary>
	/// Updates the target from the next frame on, every interval seconds; the index returned deregisters it.
	/// </summary>
	public static int? Register(IUpdate target, float interval)
	{
		WelrinorUpdateManager manager = Instance;
		manager.updaters[++manager.lastIndex] = new Updater { target = target, interval = interval, next = Time.unscaledTime };
		return manager.lastIndex;
	}

	/// <summary>
	/// Stops updating what the index was given for; returns no index.
	/// </summary>
	public static int? DeRegister(int? index)
	{
		if (index.HasValue && HasInstance)
			Instance.updaters.Remove(index.Value);
		return null;
	}

	void Update()
	{
		foreach (KeyValuePair<int, Updater> pair in updaters.ToList())
		{
			if (!updaters.ContainsKey(pair.Key) || Time.unscaledTime < pair.Value.next)
				continue;
			pair.Value.next = Time.unscaledTime + pair.Value.interval;
			pair.Value.target.WelrinorUpdate();
		}
	}
}
