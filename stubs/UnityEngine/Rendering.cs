// Stand-in for Unity's rendering and animation objects and the inspector attributes: plain holders, never drawn;
// animation curves evaluate and particle systems keep their simulated time for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A material's shader properties, kept by name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
	}

	/// <summary>Plays the states of its controller; nothing moves.</summary>
	public class Animator : Behaviour
	{
		/// <summary>Host API (not Unity's): the state last played.</summary>
		public string playingState { get; private set; }

		public void Play(string stateName) { playingState = stateName; }

		readonly HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name) { triggers.Add(name); }

		/// <summary>A trigger reads as true once set, as Unity's GetBool reads it.</summary>
		public bool GetBool(string name) { return triggers.Contains(name); }

		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
	}

	/// <summary>The legacy animation component: Play starts its clip, which is never drawn.</summary>
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			return true;
		}

		public void Stop() { isPlaying = false; }
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public int sortingOrder;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>Keeps how far the system has been simulated; no particle is drawn.</summary>
	public class ParticleSystem : Component
	{
		public float startLifetime = 5f;
		public float time { get; private set; }

		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (restart) time = 0f;
			time += t;
		}

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		internal MinMaxCurve velocityX, velocityY, velocityZ;

		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

		/// <summary>A view of the system's velocity curves: what is set through it is set on the system.</summary>
		public struct VelocityOverLifetimeModule
		{
			readonly ParticleSystem system;

			internal VelocityOverLifetimeModule(ParticleSystem system) { this.system = system; }

			public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
			public MinMaxCurve y { get { return system.velocityY; } set { system.velocityY = value; } }
			public MinMaxCurve z { get { return system.velocityZ; } set { system.velocityZ = value; } }
		}

		public struct MinMaxCurve
		{
			public AnimationCurve curve { get; set; }
			public float curveMultiplier { get; set; }
		}

		internal MinMaxGradient startColor = new Color(1f, 1f, 1f, 1f), colorOverLifetimeColor;

		public MainModule main { get { return new MainModule(this); } }

		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

		/// <summary>A view of the system's main settings: what is set through it is set on the system.</summary>
		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
		}

		/// <summary>A view of the colour the particles take over their life: what is set through it is set on the system.</summary>
		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem system;

			internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient color { get { return system.colorOverLifetimeColor; } set { system.colorOverLifetimeColor = value; } }
		}

		/// <summary>A colour setting: one colour or a gradient.</summary>
		public struct MinMaxGradient
		{
			public Color color { get; set; }
			public Gradient gradient { get; set; }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }

			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient { gradient = gradient }; }
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	/// <summary>A curve through its keys, each span a cubic Hermite segment of the keys' tangents; clamped outside them.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			Keyframe[] sorted = keys.OrderBy(k => k.time).ToArray();
			if (time <= sorted[0].time) return sorted[0].value;
			if (time >= sorted[sorted.Length - 1].time) return sorted[sorted.Length - 1].value;
			int i = Array.FindLastIndex(sorted, k => k.time <= time);
			Keyframe a = sorted[i], b = sorted[i + 1];
			float span = b.time - a.time, t = (time - a.time) / span, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent
				+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * span * b.inTangent;
		}

		/// <summary>A curve with no keys, as the serializer gives a new component.</summary>
		public AnimationCurve() : this(new Keyframe[0]) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

		public Type m_Type0;
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : PropertyAttribute { }

	/// <summary>A UI group: whether its controls take input and whether touches reach them.</summary>
	public class CanvasGroup : Behaviour
	{
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public float alpha = 1f;
	}

	/// <summary>A camera; main is the first active one tagged MainCamera. Nothing is drawn.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		/// <summary>As an orthographic camera sees it: the screen's middle is the camera's place, its height 2 × orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * Screen.width / Screen.height,
				at.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, at.z + position.z);
		}
	}

	/// <summary>A colour gradient; only held, as nothing is drawn.</summary>
	[Serializable]
	public class Gradient { }
}
