using UnityEngine;
using Google2u;

#if UNITY_EDITOR
using UnityEditor;
using Welrinor;
#endif




public class EditoValidateLevelDuplicates : MonoBehaviour 
{

}
