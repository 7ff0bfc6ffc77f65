using System.Collections.Generic;

namespace Welrinor
{
	public static class WelrinorRandom
	{
		public static T pickRandom<T>(this List<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// An item of an array (or another list), at random.
		/// </summary>
		public static T pickRandom<T>(this IList<T> items)
		{
			return items[UnityEngine.Random.Range(0, items.Count)];
		}

		public static T pickRandom<T>(params T[] items)
		{
			return items[UnityEngine.Random.Range(0, items.Length)];
		}

		/// <summary>
		/// One of the two, at random.
		/// </summary>
		public static T pickRandom<T>(this T one, T other)
		{
			return pickRandom(new[] { one, other });
		}

		/// <summary>
		/// Puts the items in a random order, in place.
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}

		/// <summary>
		/// A coin flip.
		/// </summary>
		public static bool getRandomBool()
		{
			return UnityEngine.Random.Range(0, 2) == 1;
		}

		/// <summary>
		/// True with a chance of weight in 100.
		/// </summary>
		public static bool getRandomWeightageBool(float weight)
		{
			return UnityEngine.Random.Range(0f, 100f) < weight;
		}

		/// <summary>
		/// 1 or -1, as likely.
		/// </summary>
		public static int getRandomSign()
		{
			return getRandomBool() ? 1 : -1;
		}
	}
}
