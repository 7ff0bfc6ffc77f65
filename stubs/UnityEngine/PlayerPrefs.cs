// Stand-in for Unity's PlayerPrefs: the keys live in memory and in one file under Application.persistentDataPath,
// written at the end of each frame that changed them, on Save, on quitting and before a reset, so a later start sees
// what an earlier one saved.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool changed;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		/// <summary>One key a line: kind (i, f or s), tab, key, tab, value with backslash, tab and new line escaped.</summary>
		internal static void Load()
		{
			changed = false;
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				values[key] = parts[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
					: parts[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		/// <summary>Writes the keys if they changed since they were last written.</summary>
		internal static void Flush()
		{
			if (changed && Application.persistentDataPath != null) Save();
		}

		public static void Save()
		{
			changed = false;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Escape(kv.Key) + "\t" + Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s) { return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value); }

		static void Set(string key, object value)
		{
			values[key] = value;
			changed = true;
		}

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			changed |= values.Remove(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
			changed = true;
		}
	}
}
