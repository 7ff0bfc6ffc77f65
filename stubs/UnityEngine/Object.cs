// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): objects compare equal to null once destroyed, and the Unity messages are sent by Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return id; }

		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", while Unity prints the full name, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f) { Player.Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object here moves its whole root into the kept scene. Unity keeps only root
			// objects this way, and for a child it warns and does nothing.
			if (go != null)
				go.transform.root.gameObject.sceneIndex = Player.DontDestroyScene;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
		{
			return (T)Cloner.Clone(original, parent, worldPositionStays);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Cloner.Clone(original, null, false);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			go.transform.position = position;
			go.transform.localRotation = rotation;
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.Owned()).OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && owner.activeInHierarchy)
					Player.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { Player.StopCoroutines(c => c == routine); }

		public void StopCoroutine(IEnumerator routine) { Player.StopCoroutines(c => c.routine == routine); }

		public void StopAllCoroutines() { Player.StopCoroutines(c => c.owner == this); }

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the method named <paramref name="methodName"/> after <paramref name="time"/> seconds of game time.</summary>
		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }

		public void CancelInvoke() { Player.CancelInvokes(this); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// World position here is the parent's position plus the local one, so the parent's
			// rotation and scale are ignored. Unity rotates and scales the local position by each
			// parent. A parent at (1, 0, 0) turned 90 degrees, with local (1, 0, 0), still gives
			// (2, 0, 0) here.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			bool wasActive = owner.activeInHierarchy;
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			// Only the position is kept in world space here, and the local rotation and scale are
			// left as they were. Unity also keeps the world rotation and scale.
			if (worldPositionStays) position = world;
			Player.ActiveChanged(owner, wasActive);
		}

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
	}

	/// <summary>A UI object's transform: its anchored position is its local position; its rect is its size around its pivot.</summary>
	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta;

		/// <summary>
		/// Equal to the local position here. Unity measures anchoredPosition from the anchors, so
		/// there the two differ unless the anchors meet at the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		/// <summary>
		/// The size is sizeDelta alone here, while in Unity sizeDelta adds to the span between the
		/// anchors.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		/// <summary>The rect's corners in the world: bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = position + new Vector3(r.x, r.y, 0);
			fourCornersArray[1] = position + new Vector3(r.x, r.y + r.height, 0);
			fourCornersArray[2] = position + new Vector3(r.x + r.width, r.y + r.height, 0);
			fourCornersArray[3] = position + new Vector3(r.x + r.width, r.y, 0);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal int sceneIndex;
		internal bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			sceneIndex = Player.ActiveScene;
			Attach(new Transform());
			Player.Register(this);
			foreach (Type type in componentTypes)
				AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public SceneManagement.Scene scene { get { return new SceneManagement.Scene(transform.root.gameObject.sceneIndex); } }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform))
				return GetComponent<RectTransform>() ?? UseRectTransform();
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Serializer.Fill(c);
			Attach(c);
			if (activeInHierarchy)
				Player.Wake(c);
			return c;
		}

		/// <summary>The object's Transform becomes a RectTransform in the same place of the hierarchy, as Unity does for UI.</summary>
		internal RectTransform UseRectTransform()
		{
			Transform old = transform;
			var rect = new RectTransform { owner = this, parentTransform = old.parentTransform, localPosition = old.localPosition,
				localScale = old.localScale, localRotation = old.localRotation };
			rect.children.AddRange(old.children);
			foreach (Transform child in old.children)
				child.parentTransform = rect;
			if (old.parentTransform != null)
				old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
			components[0] = rect;
			return rect;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			Player.ActiveChanged(this, wasActive);
		}

		internal IEnumerable<Component> Owned() { return components.Where(c => !c.destroyed); }

		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Hierarchy(includeInactive))
					yield return go;
		}

		public T GetComponent<T>() { return Owned().OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return Owned().FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return Owned().OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Hierarchy(includeInactive).SelectMany(g => g.Owned()).OfType<T>().ToArray(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// Matches on the name only. Unity also reads a name containing '/' as a path through the
		/// hierarchy, but here such a name finds nothing unless an object's own name holds the
		/// slash.
		/// </summary>
		public static GameObject Find(string name) { return Player.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
	}
}
