// Stand-in for Unity's bridge to Android's Java classes (AndroidJavaObject, AndroidJavaClass). There is no Java here:
// a member answers what the host registered for it; one nobody registered is missing, as it is off Android.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		static readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		/// <summary>Host API (not Unity's): what the Java member (a field or method of the class) gives for the arguments.</summary>
		public static void Register(string className, string member, Func<object[], object> answer) { answers[className + "." + member] = answer; }

		internal static void Reset() { answers.Clear(); }

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }

		T Answer<T>(string member, object[] args)
		{
			if (!answers.TryGetValue(className + "." + member, out Func<object[], object> answer))
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + member);
			return (T)answer(args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
