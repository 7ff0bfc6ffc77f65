// Stand-in for Unity's Resources and the asset types loaded through it. An asset is what the host registered under
// the path, else a text file the game ships under a Resources folder, else a blank placeholder of the asked type.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Player.assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset))
				return asset;
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
				return new TextAsset(file == null ? "" : File.ReadAllText(file)) { name = name };
			}
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
				return new GameObject(name);
			var placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
			placeholder.name = name;
			return placeholder;
		}
	}
}
