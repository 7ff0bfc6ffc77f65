using System;
using UnityEngine;

/// <summary>
/// The sprite and tint an image takes in a pack's theme.
/// </summary>
[Serializable]
public struct PackThemeImage
{
	public SeasonalPackManager.PackType packType;
	public Sprite packImage;
	public Color tintColor;
}
