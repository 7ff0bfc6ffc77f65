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

		/// <summary>
		/// The URL with the day's date as one more query parameter, so that a cache keeps what it fetched for a day at
		/// most, such as "http://site/file.txt?d=20261213".
		/// </summary>
		public static string RandomizeDaily(string url)
		{
			string separator = url.EndsWith("?") || url.EndsWith("&") ? "" : url.Contains("?") ? "&" : "?";
			return url + separator + "d=" + UnbiasedTime.Instance.Now().ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
