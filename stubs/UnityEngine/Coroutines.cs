// Stand-in for Unity's coroutines and yield instructions, resumed by Player on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	/// <summary>A scene load: progress climbs to 0.9 over a few frames, then the scene switches and it is done.</summary>
	public class AsyncOperation : YieldInstruction
	{
		readonly int buildIndex;
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation = true;

		internal AsyncOperation(int buildIndex, bool async)
		{
			this.buildIndex = buildIndex;
			progress = async ? 0f : 0.9f;
		}

		internal void Advance()
		{
			// Progress rises by a fixed 0.3 on each Advance here, from 0 to 0.3, 0.6 and then 0.9,
			// and the next call switches the scene. A load made with async false starts at 0.9, so
			// its first Advance switches at once. Unity's progress follows the real load instead.
			if (progress < 0.9f)
				progress = Mathf.Min(0.9f, progress + 0.3f);
			else if (allowSceneActivation)
			{
				Player.SwitchScene(buildIndex);
				progress = 1f;
				isDone = true;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		internal bool Ready()
		{
			switch (waiting)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case AsyncOperation op: return op.isDone;
				case Coroutine co: return co.done;
				default: return true;
			}
		}

		/// <summary>Runs the routine up to its next yield; a yielded IEnumerator runs inside it first.</summary>
		internal void Step()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				waiting = top.Current;
				if (waiting is IEnumerator nested && !(waiting is CustomYieldInstruction))
				{
					stack.Push(nested);
					continue;
				}
				if (waiting is WaitForSeconds wait)
					resumeAt = Time.time + wait.seconds;
				return;
			}
			done = true;
		}
	}
}
