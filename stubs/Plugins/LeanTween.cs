// Stand-in for the LeanTween plug-in: tweens and delayed calls run on the engine's simulated clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
	internal GameObject owner;
	internal float delay;
	internal Action onComplete;
	internal bool cancelled;
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static bool hooked;

	static LTDescr Add(LTDescr tween)
	{
		if (!hooked)
			Player.Updated += Update;
		hooked = true;
		tweens.Add(tween);
		return tween;
	}

	internal static void Reset()
	{
		tweens.Clear();
		hooked = false;
	}

	static void Update()
	{
		foreach (LTDescr tween in tweens.ToList())
		{
			tween.delay -= Time.deltaTime;
			if (tween.delay > 0 || tween.cancelled) continue;
			tweens.Remove(tween);
			tween.onComplete?.Invoke();
		}
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(new LTDescr { owner = gameObject, delay = delayTime, onComplete = callback });
	}

	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in tweens.Where(t => t.owner == gameObject).ToList())
		{
			tween.cancelled = true;
			tweens.Remove(tween);
		}
	}
}
