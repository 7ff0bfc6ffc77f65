// Stand-in for the LeanTween plug-in: tweens and delayed calls run on the engine's simulated clock, scaled unless
// they use estimated (real) time; a tween waits out its delay, starts, interpolates (eased) from its start to its end
// value and then completes; one whose object is destroyed ends silently. Moves go in a straight line or along a Bezier
// path; fades move a sprite's or a canvas group's alpha.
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
	internal float delay, overshoot = 1.70158f;
	internal Func<float, float> ease = t => t;
	internal Action onStart;
	internal bool started;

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

	/// <summary>The tween waits this long before it starts.</summary>
	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>How far a back ease swings past its ends.</summary>
	public LTDescr setOvershoot(float overshoot)
	{
		this.overshoot = overshoot;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType == LeanTweenType.easeInBack ? t => t * t * ((overshoot + 1f) * t - overshoot)
			: easeType == LeanTweenType.easeOutBack ? t => 1f + (t - 1f) * (t - 1f) * ((overshoot + 1f) * (t - 1f) + overshoot) : t => t;
		return this;
	}

	public LTDescr setEase(AnimationCurve easeCurve)
	{
		ease = easeCurve.Evaluate;
		return this;
	}

	/// <summary>Called when the tween starts, once its delay has passed.</summary>
	public LTDescr setOnStart(Action onStart)
	{
		this.onStart = onStart;
		return this;
	}

	/// <summary>Called on each step with the tween's value, besides what the tween itself does.</summary>
	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate += onUpdate;
		return this;
	}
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
			// A tween whose object is gone ends without calling back.
			if (!ReferenceEquals(tween.owner, null) && tween.owner == null)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += tween.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			if (tween.elapsed < tween.delay) continue;
			if (!tween.started)
			{
				tween.started = true;
				tween.onStart?.Invoke();
			}
			float ratio = tween.time <= 0 ? 1f : Mathf.Clamp01((tween.elapsed - tween.delay) / tween.time);
			tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * tween.ease(ratio));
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

	/// <summary>Moves the object's position; the tween's ease may carry it past either end.</summary>
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.position;
		return value(gameObject, t => gameObject.transform.position = Vector3.LerpUnclamped(from, to, t), 0f, 1f, time);
	}

	public static LTDescr move(GameObject gameObject, LTBezierPath to, float time)
	{
		return value(gameObject, t => gameObject.transform.position = to.point(t), 0f, 1f, time);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localPosition;
		return value(gameObject, t => gameObject.transform.localPosition = Vector3.LerpUnclamped(from, to, t), 0f, 1f, time);
	}

	/// <summary>Turns the object about its local y axis to the angle, in degrees.</summary>
	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		Vector3 from = gameObject.transform.localEulerAngles;
		return value(gameObject, y => gameObject.transform.localEulerAngles = new Vector3(from.x, y, from.z), from.y, to, time);
	}

	/// <summary>A tween of a bare value, read through setOnUpdate.</summary>
	public static LTDescr value(float from, float to, float time) { return value(null, null, from, to, time); }

	/// <summary>Fades the object's sprite to that alpha.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		return value(gameObject, a => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a), sprite.color.a, to, time);
	}

	/// <summary>Fades the canvas group to that alpha.</summary>
	public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
	{
		return value(canvasGroup.gameObject, a => canvasGroup.alpha = a, canvasGroup.alpha, to, time);
	}
}

public enum LeanTweenType { linear, easeInBack, animationCurve, easeOutBack }

/// <summary>A cubic Bezier path through its four points: start, two handles, end.</summary>
public class LTBezierPath
{
	readonly Vector3[] pts;

	public LTBezierPath(Vector3[] pts) { this.pts = pts; }

	internal Vector3 point(float t)
	{
		float u = 1f - t;
		return pts[0] * (u * u * u) + pts[1] * (3f * u * u * t) + pts[2] * (3f * u * t * t) + pts[3] * (t * t * t);
	}
}
