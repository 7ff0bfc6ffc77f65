using System;
using UnityEngine;

/// <summary>
/// Where an element stands (its anchored position) in a pack's theme.
/// </summary>
[Serializable]
public struct PackThemePosition
{
	public SeasonalPackManager.PackType packType;
	public Vector2 position;
}
