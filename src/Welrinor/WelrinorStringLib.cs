using UnityEngine;

namespace Welrinor
{
	public static class WelrinorStringLib
	{
		/// <summary>
		/// The object's path in its hierarchy, such as "Canvas/Panel/Title".
		/// </summary>
		public static string GetPath(Transform transform)
		{
			return transform.parent == null ? transform.name : GetPath(transform.parent) + "/" + transform.name;
		}
	}
}
