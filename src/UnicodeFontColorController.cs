/*
 * Colors a TextMeshPro label once at Start, using unicodeColor when the text strings are in
 * unicode mode and normalColor otherwise; it does nothing when there is no label or no TextStrings
 * instance.
 */
using UnityEngine;
using TMPro;
using Google2u;
using Welrinor;

public class UnicodeFontColorController : MonoBehaviour {
    [SerializeField] Color normalColor;
    [SerializeField] Color unicodeColor;
    // Use this for initialization
    void Start () {
        var textMesh = GetComponent<TextMeshProUGUI>();
        if(textMesh != null && TextStrings.HasInstance)
            textMesh.color = TextStrings.Instance.IsUnicode ? unicodeColor : normalColor;
    }
    
}
