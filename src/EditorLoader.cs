/*
 * Empty MonoBehaviour with no fields or methods, so it does nothing.
 */
using UnityEngine;
using Google2u;
using Welrinor;

public class EditorLoader : MonoBehaviour {

}
