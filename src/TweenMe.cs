using UnityEngine;

/// <summary>
/// The UI twin of TweenMeNonUI: a popup or panel that scales in when shown and out when closed, in real time.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TweenMe : TweenMeNonUI
{
	/// <summary>
	/// How a popup appears: Scale0to1 grows it from nothing, as Show does.
	/// </summary>
	public enum ShowEffect
	{
		Scale0to1
	}
}
