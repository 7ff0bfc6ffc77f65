using UnityEngine;
using Welrinor;

/// <summary>
/// The game's icons; the theme and boost icons load from Resources by name.
/// </summary>
public class SpriteLoader : WelrinorSingletonSafe<SpriteLoader>
{
	/// <summary>
	/// The art of the map's level buttons in one theme, set up in the scene.
	/// </summary>
	[System.Serializable]
	public class LevelButtonThemeSet
	{
	}

	public Sprite GetCharacterIcon(CharacterTheme theme)
	{
		return Load("Icons/Characters/" + theme);
	}

	public Sprite GetAnimalIcon(Animals animal)
	{
		return Load("Icons/Animals/" + animal);
	}

	public Sprite GetBoostIconSprite(BoostType boost)
	{
		return Load("Icons/Boosts/" + boost);
	}

	Sprite Load(string path)
	{
		return WelrinorSingleton<ResourceLoader>.Instance.GetSprite(path, true);
	}
}
