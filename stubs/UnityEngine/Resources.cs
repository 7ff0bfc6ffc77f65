// Stand-in for Unity's Resources and the asset types loaded through it. An asset is what the host registered under
// the path, else a text file the game ships under a Resources folder, else a blank placeholder of the asked type.
// Asset bundles are files that list the names of the assets they hold, one a line.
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

	/// <summary>A sound's length; its samples are never kept.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>A texture's size; its pixels are never kept. Bytes that are not a PNG give Unity's 8 by 8 error texture.</summary>
	public class Texture2D : Object
	{
		Texture2D() : this(8, 8) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }

		internal static Texture2D FromImage(byte[] data)
		{
			bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			return png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
		}

		static int BigEndian(byte[] data, int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class AssetBundle : Object
	{
		string[] assetNames;

		/// <summary>Null when there is no such file, as Unity answers for a bundle it can't open.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), assetNames = File.ReadAllLines(path) } : null;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			if (!assetNames.Contains(name)) return null;
			var asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = name;
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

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

		/// <summary>The assets of type T the host registered in the folder <paramref name="path"/> or below it, by path.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = path.TrimEnd('/') + "/";
			return Player.assets.Where(a => a.Key.StartsWith(folder, StringComparison.Ordinal) && a.Value is T)
				.OrderBy(a => a.Key, StringComparer.Ordinal).Select(a => (T)a.Value).ToArray();
		}
	}
}
