/*
 * Shows localized text joined from several sheet row names, wrapped in prepend and append, and
 * rebuilds it whenever the language changes. Awake subscribes Refresh to
 * TextStrings.LanguageChanged and runs a first Refresh unless Set was already called, and
 * OnDestroy removes the subscription.
 */
using UnityEngine;
using Google2u;

[ExecuteInEditMode]
public class MultiTagG2UText : WelrinorText
{
    [SerializeField]
    string[] rowIds;
    [SerializeField]
    bool addNewLine;
    [SerializeField]
    bool semiColon;
    [SerializeField]
    bool autoSetText = true;
    [SerializeField]
    string prepend = string.Empty;
    [SerializeField]
    string append = string.Empty;
    /// <summary>
    /// Becomes true on any Set call, including the ones Refresh makes itself.
    /// </summary>
    private bool hasSet = false;

    private void Awake()
    {
        base.Awake();
        TextStrings.LanguageChanged += Refresh;
        if (hasSet == false) {
            Refresh();
        }
    }

    private void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }
    
    public void Set(string value)
    {
        hasSet = true;
        base.Set(value);
    }

    public void Refresh()
    {
        if (autoSetText)
        {
            string val = string.Empty;
            for (int i = 0; i < rowIds.Length; ++i)
            {
                val += TextStrings.Get(getRowId(rowIds[i]));//get text status
                // Separators go only between entries: rows "A" and "B" with both flags on give A's
                // text, then "\n: ", then B's text.
                if(i < rowIds.Length - 1)
                {
                    val += addNewLine ? "\n" : string.Empty;//newline
                    val += semiColon ? ": " : string.Empty;//semicolon
                }
            }
            Set(prepend + val + append);
        }
        
    }
    
    /// <summary>
    /// Linear search of rowNames; the index of the match is cast to the enum, so both must be in
    /// the same order. An unknown name logs an error and falls back to HEADER_CODE.
    /// </summary>
    public Localization.rowIds getRowId(string rID)
    {
        for (int i = 0; i < Google2u.Localization.Instance.rowNames.Length; ++i)
        {
            if (rID == Google2u.Localization.Instance.rowNames[i])
            {
                return (Google2u.Localization.rowIds)i;
            }
        }
        WelrinorLog.Error("Invalid text Row Id :" + rID + " on " + Welrinor.WelrinorStringLib.GetPath(transform), null);
        return Localization.rowIds.HEADER_CODE;
    }
}
