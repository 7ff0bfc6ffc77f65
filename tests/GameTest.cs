using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in afresh, with an empty save, and can read what was logged.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> logs = new List<string>();

	protected GameTest()
	{
		Player.Reset();
		WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.ALL);
		Application.logMessageReceived += (message, stackTrace, type) => logs.Add(type + ": " + message);
	}

	protected static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// The component on an inactive object (with the others first), so that the host can set its fields before it
	/// wakes, as a scene's saved values are.
	/// </summary>
	public static T Asleep<T>(params Type[] others) where T : Component
	{
		var go = new GameObject(typeof(T).Name, others);
		go.SetActive(false);
		return go.AddComponent<T>();
	}
}
