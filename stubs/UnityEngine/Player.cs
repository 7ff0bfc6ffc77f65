// Stand-in for the Unity player loop: the host API that a host program or a test drives (not a Unity API). It keeps
// the objects, sends the Unity messages, runs coroutines on a simulated clock and loads scenes by build index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		internal const int DontDestroyScene = -1;
		/// <summary>Simulated seconds one frame advances the clock by.</summary>
		public static float FrameStep = 1f / 60f;
		internal static int ActiveScene;
		/// <summary>The scripts run as in the editor outside play mode: Application.isPlaying is false.</summary>
		public static bool EditMode;
		internal static float SceneLoadTime;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<KeyValuePair<string, string>> routes = new List<KeyValuePair<string, string>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>Runs each frame after the scripts' Update, as a plug-in's own updater would (LeanTween).</summary>
		internal static event Action Updated;

		/// <summary>Destroys every object, forgets every coroutine, scene, asset, route and preference, and restarts the clock.</summary>
		public static void Reset(string persistentDataPath = null)
		{
			PlayerPrefs.Flush();
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			delayedDestroys.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			sceneLoads.Clear();
			scenes.Clear();
			assets.Clear();
			routes.Clear();
			Input.pressed.Clear();
			EditMode = false;
			Updated = null;
			LeanTween.Reset();
			Firebase.Analytics.FirebaseAnalytics.Events.Clear();
			SA.Analytics.Google.Manager.Client = new SA.Analytics.Google.Client();
			SceneManager.sceneLoaded = null;
			ActiveScene = 0;
			SceneLoadTime = 0;
			Time.Reset();
			Application.Reset();
			Application.persistentDataPath = persistentDataPath ?? Directory.CreateTempSubdirectory("player").FullName;
			PlayerPrefs.Load();
			SPFacebook.Reset();
			UM_ShareUtility.Shared.Clear();
			AudienceNetwork.AdSettings.TestDevices.Clear();
			Amazon.CognitoIdentity.CognitoAWSCredentials.Reset();
			AndroidJavaObject.Reset();
		}

		/// <summary>Makes what scene <paramref name="buildIndex"/> holds each time it loads.</summary>
		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

		/// <summary>What Resources.Load returns for <paramref name="path"/>.</summary>
		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

		/// <summary>Sends a web request made for a URL starting with <paramref name="prefix"/> to <paramref name="replacement"/> instead.</summary>
		public static void RouteUrl(string prefix, string replacement) { routes.Add(new KeyValuePair<string, string>(prefix, replacement)); }

		/// <summary>Application.dataPath is <paramref name="path"/> until the next reset.</summary>
		public static void SetDataPath(string path) { Application.dataPath = path; }

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		/// <summary>A touch going down on <paramref name="target"/>: its pointer-down handlers run, as the event system sends them.</summary>
		public static void PointerDown(GameObject target) { Pointer<IPointerDownHandler>(target, h => h.OnPointerDown); }

		public static void PointerUp(GameObject target) { Pointer<IPointerUpHandler>(target, h => h.OnPointerUp); }

		public static void PointerClick(GameObject target) { Pointer<IPointerClickHandler>(target, h => h.OnPointerClick); }

		/// <summary>A tap: down, up, then click.</summary>
		public static void Tap(GameObject target)
		{
			PointerDown(target);
			PointerUp(target);
			PointerClick(target);
		}

		static void Pointer<T>(GameObject target, Func<T, Action<PointerEventData>> handler)
		{
			var data = new PointerEventData { pointerPress = target };
			foreach (Component c in target.Owned().ToList())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
					handler(h)(data);
		}

		public static void Frame()
		{
			Time.Advance(FrameStep);
			Input.down.Clear();
			Input.down.UnionWith(Input.pressed);
			Input.pressed.Clear();
			foreach (MonoBehaviour b in Running())
			{
				if (b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Running())
				if (b.started && b.isActiveAndEnabled) Send(b, "Update");
			Updated?.Invoke();
			foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(due);
				Send(due.target, due.method);
			}
			ResumeCoroutines(false);
			foreach (MonoBehaviour b in Running())
				if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
			ResumeCoroutines(true);
			foreach (var due in delayedDestroys.Where(d => d.Key <= Time.time).ToList())
			{
				delayedDestroys.Remove(due);
				DestroyNow(due.Value);
			}
			foreach (Object o in pendingDestroys.ToList())
				DestroyNow(o);
			pendingDestroys.Clear();
			foreach (AsyncOperation load in sceneLoads.ToList())
				load.Advance();
			sceneLoads.RemoveAll(l => l.isDone);
			PlayerPrefs.Flush();
		}

		public static void RunFor(float seconds)
		{
			float end = Time.unscaledTime + seconds;
			while (Time.unscaledTime < end - FrameStep / 2)
				Frame();
		}

		/// <summary>Runs frames until <paramref name="condition"/> holds; false if it still does not after <paramref name="maxSeconds"/>.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end) return false;
				Frame();
			}
			return true;
		}

		/// <summary>The player going to or coming back from the background.</summary>
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>
		/// An OnGUI pass: a button labelled <paramref name="click"/> is clicked in it, and the text fields, in the order
		/// the pass meets them, are typed into with <paramref name="typed"/> (null leaves a field as it is).
		/// </summary>
		public static void SendGUI(string click = null, params string[] typed)
		{
			GUI.clicked = click;
			GUI.typed = typed;
			GUI.field = 0;
			Broadcast("OnGUI");
			GUI.clicked = null;
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Running())
				Send(b, message, args);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		static List<MonoBehaviour> Running()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Owned()).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, args.Select(a => a.GetType()).ToArray(), null);
				messages[key] = method;
			}
			if (method == null || target.destroyed) return;
			try
			{
				object result = method.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb)
					StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.owner.activeInHierarchy)
				Send(c, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (wasActive == go.activeInHierarchy) return;
			foreach (GameObject child in go.Hierarchy(true).ToList())
			{
				if (!wasActive && !child.activeInHierarchy) continue;
				foreach (Component c in child.Owned().ToList())
				{
					if (!wasActive)
						Wake(c);
					else
					{
						if (c.awoken && c is Behaviour b && b.enabled)
							Send(c, "OnDisable");
						StopCoroutines(r => r.owner == c);
					}
				}
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0)
				delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else
				pendingDestroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component c in go.Owned().ToList())
					DestroyNow(c);
				go.transform.parentTransform?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.owner.activeInHierarchy)
					Send(c, "OnDisable");
				if (c.awoken)
					Send(c, "OnDestroy");
				StopCoroutines(r => r.owner == c);
			}
			obj.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		/// <summary>An invoked method is called once its delay has passed, unless cancelled or its behaviour destroyed.</summary>
		internal static void Invoke(MonoBehaviour target, string method, float time) { invokes.Add((Time.time + time, target, method)); }

		internal static void CancelInvokes(MonoBehaviour target) { invokes.RemoveAll(i => i.target == target); }

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.Where(c => which(c)).ToList())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || (co.waiting is WaitForEndOfFrame) != endOfFrame || !co.Ready()) continue;
				co.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static AsyncOperation LoadScene(int buildIndex, bool async)
		{
			var op = new AsyncOperation(buildIndex, async);
			sceneLoads.Add(op);
			return op;
		}

		internal static void SwitchScene(int buildIndex)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.sceneIndex != DontDestroyScene).ToList())
				DestroyNow(go);
			ActiveScene = buildIndex;
			SceneLoadTime = Time.time;
			if (scenes.TryGetValue(buildIndex, out Action build))
				build();
			SceneManager.sceneLoaded?.Invoke(new Scene(buildIndex), LoadSceneMode.Single);
		}
	}
}
