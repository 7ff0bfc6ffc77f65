// Stand-in for UnityEngine.Events: UnityEvent keeps the listeners that code adds and the persistent ones that a
// scene or prefab wires (the inspector's list); RemoveAllListeners drops only the first kind, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> persistent = new List<Delegate>();
		readonly List<Delegate> listeners = new List<Delegate>();

		public int GetPersistentEventCount() { return persistent.Count; }

		public void RemoveAllListeners() { listeners.Clear(); }

		protected void Add(Delegate call) { listeners.Add(call); }

		protected void Remove(Delegate call) { listeners.Remove(call); }

		/// <summary>The persistent calls first, then the added ones, as they stood when the event was raised.</summary>
		protected IEnumerable<T> Calls<T>() { return persistent.Concat(listeners).OfType<T>().ToList(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke()
		{
			foreach (UnityAction call in Calls<UnityAction>()) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Calls<UnityAction<T0>>()) call(arg0);
		}
	}
}

namespace UnityEditor.Events
{
	/// <summary>The editor's tool that wires a persistent call, as the inspector does when a method is picked for an event.</summary>
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.persistent.Add(call);
		}
	}
}
