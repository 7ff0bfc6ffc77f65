using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Loads the game's art from Resources, keeping what it is asked to keep.
/// </summary>
public class ResourceLoader : WelrinorSingleton<ResourceLoader>
{
	readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public Sprite GetSprite(string path, bool keep)
	{
		Sprite sprite;
		if (sprites.TryGetValue(path, out sprite) && sprite != null)
			return sprite;
		sprite = Resources.Load<Sprite>(path);
		if (keep)
			sprites[path] = sprite;
		return sprite;
	}

	public GameObject GetObj(string path)
	{
		return Resources.Load<GameObject>(path);
	}
}
