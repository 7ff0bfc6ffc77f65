// Stand-in for the Spine runtime and its Unity components: nothing is drawn, but animation states run for real on the
// engine's clock. A skeleton's data holds the animations the host registers (each a name, a duration and the events
// it raises at given times); SetAnimation/AddAnimation queue entries on tracks, a track's time moves on each frame,
// events fire as it passes them, Complete fires each time an animation reaches its end, and a queued entry takes over
// once its delay has passed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
	public class EventData
	{
		public EventData(string name) { Name = name; }
		public string Name { get; }
	}

	public class Event
	{
		public Event(float time, EventData data)
		{
			Time = time;
			Data = data;
		}

		public float Time { get; }
		public EventData Data { get; }
	}

	public class Animation
	{
		internal readonly List<Event> events = new List<Event>();

		public Animation(string name, float duration)
		{
			this.name = name;
			Duration = duration;
		}

		public readonly string name;
		public string Name { get { return name; } }
		public float Duration { get; }
	}

	public class SkeletonData
	{
		internal readonly List<Animation> animations = new List<Animation>();

		public IEnumerable<Animation> Animations { get { return animations; } }

		public Animation FindAnimation(string animationName) { return animations.FirstOrDefault(a => a.Name == animationName); }
	}

	public class TrackEntry
	{
		internal float delay;
		internal int completed;

		public readonly Animation animation;
		public Animation Animation { get { return animation; } }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; internal set; }
		public float TimeScale { get; set; } = 1f;

		internal TrackEntry(Animation animation) { this.animation = animation; }
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

		readonly SkeletonData data;
		readonly Dictionary<int, List<TrackEntry>> tracks = new Dictionary<int, List<TrackEntry>>();

		public event TrackEntryDelegate Start, Complete;
		public event TrackEntryEventDelegate Event;
		public float TimeScale { get; set; } = 1f;

		public AnimationState(SkeletonData data) { this.data = data; }

		Animation Find(string animationName)
		{
			Animation animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
			return animation;
		}

		List<TrackEntry> Track(int trackIndex)
		{
			if (!tracks.TryGetValue(trackIndex, out List<TrackEntry> queue))
				tracks[trackIndex] = queue = new List<TrackEntry>();
			return queue;
		}

		/// <summary>Plays the animation on the track now, dropping what played or waited there.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = new TrackEntry(Find(animationName)) { TrackIndex = trackIndex, Loop = loop };
			List<TrackEntry> queue = Track(trackIndex);
			queue.Clear();
			queue.Add(entry);
			Start?.Invoke(entry);
			return entry;
		}

		/// <summary>
		/// Queues the animation after the track's last entry: a delay above 0 counts from that entry's start, else from
		/// its end (the delay, 0 or less, is added to its duration).
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			List<TrackEntry> queue = Track(trackIndex);
			if (queue.Count == 0) return SetAnimation(trackIndex, animationName, loop);
			var entry = new TrackEntry(Find(animationName)) { TrackIndex = trackIndex, Loop = loop };
			entry.delay = delay > 0 ? delay : Math.Max(0f, queue[queue.Count - 1].animation.Duration + delay);
			queue.Add(entry);
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out List<TrackEntry> queue) ? queue.FirstOrDefault() : null; }

		/// <summary>Moves every track on by <paramref name="delta"/> seconds of the skeleton's clock.</summary>
		public void Update(float delta)
		{
			foreach (List<TrackEntry> queue in tracks.Values.ToList())
			{
				if (queue.Count == 0) continue;
				TrackEntry entry = queue[0];
				float from = entry.TrackTime, to = from + delta * TimeScale * entry.TimeScale;
				float duration = entry.animation.Duration;
				entry.TrackTime = to;
				foreach (Event e in entry.animation.events)
					for (float at = e.Time; at <= to && (entry.Loop || at <= duration); at += duration > 0 ? duration : float.MaxValue)
						if (at > from || (from == 0f && at == 0f))
							Event?.Invoke(entry, e);
				while ((entry.Loop || entry.completed == 0) && to >= duration * (entry.completed + 1))
				{
					entry.completed++;
					Complete?.Invoke(entry);
					if (queue.Count == 0 || queue[0] != entry || duration <= 0) break;
				}
				if (queue.Count > 1 && queue[0] == entry && to >= queue[1].delay)
				{
					queue.RemoveAt(0);
					Start?.Invoke(queue[0]);
				}
			}
		}
	}
}

namespace Spine.Unity
{
	using UnityEngine;

	public class SkeletonDataAsset : ScriptableObject
	{
		readonly SkeletonData data = new SkeletonData();

		/// <summary>Host API (not Spine's): the skeleton has this animation, raising these events at these times.</summary>
		public SkeletonDataAsset AddAnimation(string animationName, float duration, params (string name, float time)[] events)
		{
			var animation = new Spine.Animation(animationName, duration);
			foreach (var e in events)
				animation.events.Add(new Spine.Event(e.time, new EventData(e.name)));
			data.animations.Add(animation);
			return this;
		}

		public SkeletonData GetSkeletonData(bool quiet) { return data; }
	}

	/// <summary>A skeleton on an object: its animation state is built from its data when it wakes or is initialized.</summary>
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public bool valid { get; private set; }
		public AnimationState state;

		public AnimationState AnimationState { get { return state; } }

		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			valid = skeletonDataAsset != null;
			state = valid ? new AnimationState(skeletonDataAsset.GetSkeletonData(false)) : null;
		}

		protected virtual void Awake() { Initialize(false); }

		protected virtual void Update() { state?.Update(Time.deltaTime); }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		/// <summary>The animation on track 0; setting it plays that animation there, looping.</summary>
		public string AnimationName
		{
			get { return state?.GetCurrent(0)?.Animation.Name; }
			set { state?.SetAnimation(0, value, true); }
		}
	}

	public class SkeletonGraphic : SkeletonRenderer { }

	/// <summary>Keeps its object on a bone of the skeleton it follows; nothing moves bones here.</summary>
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineBone : PropertyAttribute
	{
		public string dataField = "";
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineEvent : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimation : PropertyAttribute { }
}
