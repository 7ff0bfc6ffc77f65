// Stand-in for what Unity's serializer does to a new component: a serialized field (public or [SerializeField]) of a
// serializable type is never null. A UnityEvent, an AnimationCurve, a [Serializable] class, a list or an array gets
// an empty instance; references to objects and assets stay null until the host assigns them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Serializer
	{
		/// <summary>
		/// The fields Unity serializes on the type and its bases below <paramref name="stop"/>: public or
		/// [SerializeField], not readonly, not [NonSerialized], not a delegate.
		/// </summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
		{
			for (; type != null && type != stop && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						&& !typeof(Delegate).IsAssignableFrom(field.FieldType))
						yield return field;
		}

		internal static void Fill(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo field in SerializedFields(target.GetType(), typeof(MonoBehaviour)))
			{
				if (field.GetValue(target) != null)
					continue;
				object value = Empty(field.FieldType);
				if (value == null) continue;
				field.SetValue(target, value);
				if (!(value is IEnumerable))
					Fill(value, depth + 1);
			}
		}

		static object Empty(Type type)
		{
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>);
			bool serializable = type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(type) && !(type.Namespace ?? "").StartsWith("System") && type.GetConstructor(Type.EmptyTypes) != null;
			return list || serializable ? Activator.CreateInstance(type) : null;
		}
	}
}
