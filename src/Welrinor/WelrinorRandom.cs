using System.Collections.Generic;

namespace Welrinor
{
	public static class WelrinorRandom
	{
		public static T pickRandom<T>(List<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		public static T pickRandom<T>(params T[] items)
		{
			return items[UnityEngine.Random.Range(0, items.Length)];
		}

		/// <summary>
		/// True with a chance of weight in 100.
		/// </summary>
		public static bool getRandomWeightageBool(float weight)
		{
			return UnityEngine.Random.Range(0f, 100f) < weight;
		}

		public static bool getRandomBool()
		{
			return UnityEngine.Random.Range(0, 2) == 0;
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
