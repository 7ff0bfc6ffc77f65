// Stand-in for UnityEngine.Events: UnityEvent keeps the listeners that code adds and calls them when raised.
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
		readonly List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }

		protected void Add(Delegate call) { listeners.Add(call); }

		/// <summary>
		/// Only the first matching registration is removed in this stub, while Unity's
		/// RemoveListener drops every registration of that target and method.
		/// </summary>
		protected void Remove(Delegate call) { listeners.Remove(call); }

		/// <summary>The listeners as they stood when the event was raised.</summary>
		protected IEnumerable<T> Calls<T>() { return listeners.OfType<T>().ToList(); }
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
