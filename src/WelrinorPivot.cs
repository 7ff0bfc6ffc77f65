using UnityEngine;

/// <summary>
/// Where a popup is anchored; None leaves its own pivot.
/// </summary>
public enum WelrinorPivot
{
	None,
	TopLeft,
	Top,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	Bottom,
	BottomRight
}

public static class WelrinorPivotExtensions
{
	public static bool IsNone(this WelrinorPivot pivot)
	{
		return pivot == WelrinorPivot.None;
	}

	/// <summary>
	/// The pivot in a RectTransform's terms, from (0, 0) at the bottom left to (1, 1) at the top right; None gives the centre.
	/// </summary>
	public static Vector2 ToVector2(this WelrinorPivot pivot)
	{
		switch (pivot)
		{
		case WelrinorPivot.TopLeft:     return new Vector2(0f, 1f);
		case WelrinorPivot.Top:         return new Vector2(0.5f, 1f);
		case WelrinorPivot.TopRight:    return new Vector2(1f, 1f);
		case WelrinorPivot.Left:        return new Vector2(0f, 0.5f);
		case WelrinorPivot.Right:       return new Vector2(1f, 0.5f);
		case WelrinorPivot.BottomLeft:  return new Vector2(0f, 0f);
		case WelrinorPivot.Bottom:      return new Vector2(0.5f, 0f);
		case WelrinorPivot.BottomRight: return new Vector2(1f, 0f);
		}
		return new Vector2(0.5f, 0.5f);
	}
}
