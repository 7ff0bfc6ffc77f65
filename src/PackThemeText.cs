using System;
using UnityEngine;

/// <summary>
/// The font material and colour a text takes in a pack's theme.
/// </summary>
[Serializable]
public struct PackThemeText
{
	public SeasonalPackManager.PackType packType;
	public Material fontMaterial;
	public Color fontColor;
}
