using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The game's shared art: the icons of each boost and character, and the effects' prefabs.
/// </summary>
public class SpriteLoader : WelrinorSingletonSafe<SpriteLoader>
{
	[Serializable]
	public class Effects
	{
		/// <summary>
		/// The wall that closes a locked world's gate on the map.
		/// </summary>
		public GameObject gateWall;
	}

	/// <summary>
	/// The icon of each boost, in the order of BoostType.
	/// </summary>
	public Sprite[] boostIcons;
	/// <summary>
	/// The crying face of each character, in the order of CharacterTheme.
	/// </summary>
	public Sprite[] characterCryingIcons;
	public Effects effects;

	public Sprite GetBoostIconSprite(BoostType boost)
	{
		return boostIcons[(int)boost];
	}

	public Sprite GetCharacterCryingIcon(CharacterTheme character)
	{
		return characterCryingIcons[(int)character];
	}
}
