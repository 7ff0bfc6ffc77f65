using System.Collections.Generic;

namespace Welrinor
{
	public static class WelrinorRandom
	{
		public static T pickRandom<T>(this List<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		public static T pickRandom<T>(params T[] items)
		{
			return items[UnityEngine.Random.Range(0, items.Length)];
		}

		/// <summary>
		/// A coin flip.
		/// </summary>
		public static bool getRandomBool()
		{
			return UnityEngine.Random.Range(0, 2) == 1;
		}
	}
}
