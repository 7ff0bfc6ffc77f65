// Stand-in for the Unbiased Time plug-in: a clock that device clock changes can't move. Here it is the machine's
// clock, moved on by the engine's simulated time since the start.
using System;
using UnityEngine;

public class UnbiasedTime : MonoBehaviour
{
	static UnbiasedTime instance;
	DateTime start;

	public static UnbiasedTime Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("UnbiasedTime");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<UnbiasedTime>();
			}
			return instance;
		}
	}

	void Awake()
	{
		Initialize();
	}

	public void Initialize()
	{
		start = DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);
	}

	/// <summary>Host API (not the plug-in's): the clock reads <paramref name="now"/> at this moment and goes on from there.</summary>
	public void SetNow(DateTime now)
	{
		start = now.AddSeconds(-Time.realtimeSinceStartup);
	}

	public DateTime Now()
	{
		return start.AddSeconds(Time.realtimeSinceStartup);
	}
}
