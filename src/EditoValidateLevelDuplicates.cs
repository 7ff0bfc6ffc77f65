using UnityEngine;
using Google2u;
using Google2u.GoogleSheets;

#if UNITY_EDITOR
using UnityEditor;
using Welrinor;
#endif




public class EditoValidateLevelDuplicates : MonoBehaviour 
{

}
