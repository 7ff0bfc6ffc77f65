/*
 * Text whose font material follows the language. Set chooses the material before setting the text,
 * and Refresh with autoSetText rebuilds the localized string through that Set.
 */
using UnityEngine;

public class MaterialG2UText : G2UText
{
    [SerializeField]
    private Material unicodeMaterial = default;

    [SerializeField]
    private Material normalMaterial = default;

    [SerializeField]
    private Material arabicMaterial = default;

    public void Set(string value)
    {
        if (textPro != null)
        {
            // The right-to-left check comes before the Unicode check.
            textPro.fontSharedMaterial = TextStrings.IsRTL ? arabicMaterial : TextStrings.Instance.IsUnicode ? unicodeMaterial : normalMaterial;
        }
        base.Set(value);
    }

    public override void Refresh()
    {
        base.Refresh();

        if (autoSetText)
        {
            Set(prepend + TextStrings.Get(rowId) + append);
        }
    }
}
