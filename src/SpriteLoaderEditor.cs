/*
 * Empty component with no fields or methods, so adding it changes nothing at run time.
 */
using UnityEngine;

public class SpriteLoaderEditor : MonoBehaviour {
}
