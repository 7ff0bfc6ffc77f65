// Stand-in for the Simple Waypoint System plug-in's splineMove: it moves its object from waypoint to waypoint of its
// path at its speed on the engine's clock, backwards when reversed, and raises the event wired to each waypoint it
// reaches (as the inspector wires them). Pause holds it (for a while, or until Resume); Stop ends the move.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
		public List<UnityEvent> events = new List<UnityEvent>();
		public float speed = 5f;
		public bool reverse;

		int next = -1;
		bool paused;
		float resumeAt = -1f;

		/// <summary>Starts at the first waypoint (the last when reversed) and heads for the next.</summary>
		public void StartMove()
		{
			paused = false;
			next = 0;
			if (waypoints.Length > 0)
				transform.position = Waypoint(0).position;
			Reached();
		}

		public void Stop() { next = -1; }

		public void Pause(float seconds = 0f)
		{
			paused = true;
			resumeAt = seconds > 0f ? Time.time + seconds : -1f;
		}

		public void Resume() { paused = false; }

		Transform Waypoint(int index) { return waypoints[reverse ? waypoints.Length - 1 - index : index]; }

		void Reached()
		{
			int index = reverse ? waypoints.Length - 1 - next : next;
			if (index >= 0 && index < events.Count && events[index] != null)
				events[index].Invoke();
			next = next + 1 < waypoints.Length ? next + 1 : -1;
		}

		void Update()
		{
			if (paused && resumeAt >= 0f && Time.time >= resumeAt)
				paused = false;
			if (paused || next < 0)
				return;
			Vector3 target = Waypoint(next).position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if (transform.position == target)
				Reached();
		}
	}
}
