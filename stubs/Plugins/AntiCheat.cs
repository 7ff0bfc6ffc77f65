// Stand-in for the Anti-Cheat Toolkit's obscured types: ObscuredPrefs keeps its keys through PlayerPrefs (unobscured
// here), and ObscuredInt holds an int.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }

		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	}

	public struct ObscuredInt
	{
		readonly int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

		public static implicit operator int(ObscuredInt value) { return value.value; }
	}
}
