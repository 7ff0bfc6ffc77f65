using Newtonsoft.Json;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine;

/// <summary>
/// Empty placeholder.
/// </summary>
public class EditoVerifyBirdCounting : MonoBehaviour {

}
