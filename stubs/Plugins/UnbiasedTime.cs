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

	public DateTime Now()
	{
		return start.AddSeconds(Time.realtimeSinceStartup);
	}
}
