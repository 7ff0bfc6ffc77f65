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

		/// <summary>
		/// The number as shown to the player; with separators, its thousands are grouped, such as "12,500".
		/// </summary>
		public static string getNumberString(int number, bool separators)
		{
			return number.ToString(separators ? "#,0" : "0", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
