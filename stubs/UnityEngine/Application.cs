// Stand-in for Unity's Application, Time, Input, Screen, ScreenCapture and Debug, on the simulated clock of Player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxEditor, LinuxPlayer, IPhonePlayer, Android }

	public enum SystemLanguage { Arabic, Chinese, English, French, German, Hebrew, Japanese, Korean, Russian, Spanish, Unknown }

	public enum KeyCode { None, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape = 27 }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum StackTraceLogType { None, ScriptOnly, Full }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static string persistentDataPath;
		/// <summary>The game's data folder; the host may put it elsewhere (Player.SetDataPath), as the editor has the project's Assets.</summary>
		public static string dataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>False while the host runs the scripts as the editor does outside play mode (Player.EditMode).</summary>
		public static bool isPlaying { get { return !Player.EditMode; } }
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "Cache"); } }
		public static int targetFrameRate = -1;
		/// <summary>The device's network; the host can take it offline.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>Host API (not Unity's): the URLs the game asked the device to open, oldest first.</summary>
		public static readonly List<string> openedUrls = new List<string>();
		static readonly StackTraceLogType[] stackTraceTypes = new StackTraceLogType[5];

		internal static void Reset()
		{
			logMessageReceived = null;
			dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
			openedUrls.Clear();
			targetFrameRate = -1;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			systemLanguage = SystemLanguage.English;
			platform = RuntimePlatform.LinuxPlayer;
		}

		public static void OpenURL(string url) { openedUrls.Add(url); }

		public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { stackTraceTypes[(int)logType] = stackTraceType; }

		public static StackTraceLogType GetStackTraceLogType(LogType logType) { return stackTraceTypes[(int)logType]; }

		internal static void Log(LogType type, string message, string stackTrace)
		{
			Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
			logMessageReceived?.Invoke(message, stackTrace, type);
		}

		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		/// <summary>This player has no advertising id: false, and the callback is never called, as on a platform without one.</summary>
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log(LogType.Log, message?.ToString(), ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Application.Log(LogType.Warning, message?.ToString(), ""); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Application.Log(LogType.Error, message?.ToString(), ""); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Application.Log(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - Player.SceneLoadTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>A key the host pressed (Player.PressKey) is down for the one frame that follows.</summary>
	public static class Input
	{
		public static bool multiTouchEnabled = true;
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	/// <summary>A screenshot is a texture of the screen's size; nothing is drawn, so it holds no picture.</summary>
	public static class ScreenCapture
	{
		public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
	}
}
