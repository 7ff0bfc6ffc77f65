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
}
