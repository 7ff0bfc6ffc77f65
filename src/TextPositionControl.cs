/*
 * Holds a WelrinorText, fetched lazily by Check, and on OnTextChanged sets its margin to a zero
 * vector for right-to-left and left-to-right languages alike.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(WelrinorText))]
public class TextPositionControl : MonoBehaviour {

    WelrinorText welrinorText = null;
    [SerializeField] float margin_top = -28f;

    void Awake()
    {
    }

    private void OnEnable()
    {
    }

    void Check()
    {
        if (welrinorText == null)
        {
            welrinorText = GetComponent<WelrinorText>();
        }
    }

    private void OnDestroy()
    {
    }
    
    /// <summary>
    /// Does nothing until Check has found the WelrinorText.
    /// </summary>
    void OnTextChanged()
    {
        if(welrinorText != null)
        {
            welrinorText.SetMargin(TextStrings.IsRTL ? new Vector4(0f, 0f, 0f, 0f) : Vector4.zero);
        }
    }
}
