// Stand-in for Unity's rendering and animation objects and the inspector attributes: plain holders, never drawn.
using System;

namespace UnityEngine
{
	public class Material : Object { }

	public class Animator : Behaviour { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

		public Type m_Type0;
	}
}
