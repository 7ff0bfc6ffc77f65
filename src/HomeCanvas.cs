using UnityEngine;

/// <summary>
/// The home screen's canvas, held by the menu scene.
/// </summary>
public class HomeCanvas : MonoBehaviour
{
}
