using UnityEngine;

/// <summary>
/// The game's log: messages below the set level are dropped, the rest go to Unity's console.
/// </summary>
public static class WelrinorLog
{
	public enum LoggingLevel
	{
		ALL,
		Debug,
		Warning,
		Error
	}

	static LoggingLevel level = LoggingLevel.ALL;

	public static void SetLoggingLevel(LoggingLevel loggingLevel)
	{
		level = loggingLevel;
	}

	public static void Info(string message)
	{
		if (level <= LoggingLevel.Debug)
			UnityEngine.Debug.Log(message);
	}

	public static void Warn(string message)
	{
		if (level <= LoggingLevel.Warning)
			UnityEngine.Debug.LogWarning(message);
	}

	public static void Error(string message, Object context = null)
	{
		if (level <= LoggingLevel.Error)
			UnityEngine.Debug.LogError(message, context);
	}

	/// <summary>
	/// Logs an exception that was caught, with the object it happened to.
	/// </summary>
	public static void Exception(System.Exception e, Object context)
	{
		if (level <= LoggingLevel.Error)
			UnityEngine.Debug.LogException(e, context);
	}
}
