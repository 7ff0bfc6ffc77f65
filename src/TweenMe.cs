using UnityEngine;

/// <summary>
/// The UI twin of TweenMeNonUI: a popup or panel that scales in when shown and out when closed, in real time.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TweenMe : TweenMeNonUI
{
}
