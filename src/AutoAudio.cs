/*
 * An empty component that Unity also runs in edit mode.
 */
using UnityEngine;
using Welrinor;

[ExecuteInEditMode]
public class AutoAudio : MonoBehaviour 
{
}
