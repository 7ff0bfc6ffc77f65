// Stand-in for Unity's Object.Instantiate: the clone copies the object, its children and its components with their
// serialized fields (public or [SerializeField]). References into the copied hierarchy point at the clone's own
// objects, lists, arrays and serializable classes are copied, and the clone wakes once it is whole, if active. A
// prefab the host registered as an asset gives an active clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return CopyAsset(original);
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyObjects(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from)
					CopyFields(from, pair.Value, map, 0);
			clone.transform.SetParent(parent, worldPositionStays);
			if (source.activeSelf || Player.assets.ContainsValue(source))
				clone.SetActive(true);
			return map[original];
		}

		static Object CopyAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>The objects and their components, made asleep (the root inactive), in the original's order.</summary>
		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(false);
			map[source] = go;
			if (source.transform is RectTransform)
				go.UseRectTransform();
			map[source.transform] = go.transform;
			foreach (Component c in source.Owned().Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				if (c is Behaviour b)
					((Behaviour)copy).enabled = b.enabled;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.SetParent(go.transform, false);
				childCopy.active = child.gameObject.activeSelf;
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo field in Serializer.SerializedFields(from.GetType(), typeof(Component)))
				field.SetValue(to, Copy(field.GetValue(from), map, depth));
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array:
					Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
						arrayCopy.SetValue(Copy(array.GetValue(i), map, depth), i);
					return arrayCopy;
				case IList list when value.GetType().IsGenericType:
					var listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						listCopy.Add(Copy(item, map, depth));
					return listCopy;
			}
			Type type = value.GetType();
			if (!type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false) || depth > 7 || type.GetConstructor(Type.EmptyTypes) == null)
				return value;
			object copy = Activator.CreateInstance(type);
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}
	}
}
