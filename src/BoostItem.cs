using UnityEngine;

/// <summary>
/// A boost shown in a popup, by the Image on its object.
/// </summary>
public class BoostItem : MonoBehaviour
{
}
