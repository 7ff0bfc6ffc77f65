using UnityEngine;
using Google2u;
using Google2u.GoogleSheets;

#if UNITY_EDITOR
using UnityEditor;
#endif




[ExecuteInEditMode]
public class EditoErrorCheck : MonoBehaviour 
{

}
