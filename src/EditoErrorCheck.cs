using UnityEngine;
using Google2u;

#if UNITY_EDITOR
using UnityEditor;
#endif




[ExecuteInEditMode]
public class EditoErrorCheck : MonoBehaviour 
{

}
