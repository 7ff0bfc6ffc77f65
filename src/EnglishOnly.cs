/*
 * Keeps this object active only while a TextStrings instance exists and reports English. It
 * re-checks on enable and on each LanguageChanged event, and the this != null test skips an object
 * that has been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using Welrinor;

public class EnglishOnly : MonoBehaviour 
{

    void Awake()
    {
        TextStrings.LanguageChanged += Refresh;
    }

    void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (WelrinorSingleton<TextStrings>.HasInstance && this != null)
        {
            gameObject.SetActive(WelrinorSingleton<TextStrings>.Instance.IsEnglish());
        }
    }
}
