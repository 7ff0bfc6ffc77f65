// Stand-in for the LeanTween plug-in: tweens and delayed calls run on the engine's simulated clock, scaled unless
// they use estimated (real) time; a tween interpolates from its start to its end value and then completes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
	static int nextId;
	public readonly int id = ++nextId;
	internal GameObject owner;
	internal float from, to, time, elapsed;
	internal bool useEstimatedTime;
	internal Action<float> onUpdate;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	/// <summary>As setUseEstimatedTime: the tween runs on real time, so a time scale of 0 does not hold it.</summary>
	public LTDescr setIgnoreTimeScale(bool ignoreTimeScale) { return setUseEstimatedTime(ignoreTimeScale); }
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
			if (!tweens.Contains(tween)) continue;
			tween.elapsed += tween.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float ratio = tween.time <= 0 ? 1f : Mathf.Clamp01(tween.elapsed / tween.time);
			tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * ratio);
			if (ratio < 1f || !tweens.Remove(tween)) continue;
			tween.onComplete?.Invoke();
		}
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(new LTDescr { owner = gameObject, time = delayTime, onComplete = callback });
	}

	public static LTDescr delayedCall(float delayTime, Action callback) { return delayedCall(null, delayTime, callback); }

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(new LTDescr { owner = gameObject, from = from, to = to, time = time, onUpdate = callOnUpdate });
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return value(gameObject, t => gameObject.transform.localScale = from + (to - from) * t, 0f, 1f, time);
	}

	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(t => t.owner == gameObject);
	}

	public static void cancel(int uniqueId)
	{
		tweens.RemoveAll(t => t.id == uniqueId);
	}
}
