// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: it keeps its keys through PlayerPrefs, unobscured.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
	}
}
