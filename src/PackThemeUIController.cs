/*
 * Applies a seasonal pack theme to one UI element, chosen by flags. With setActive the object is
 * shown only when the selected type equals its own packType; otherwise, with setStyle, it copies a
 * sprite and tint to its Image or a font material and color to its TextMeshProUGUI, and with
 * setPosition also moves its anchored position. Each value comes from the first array entry whose
 * packType matches; with no match the style is left as it was and the position becomes zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class PackThemeUIController : MonoBehaviour
{
    public bool setActive;
    public bool setStyle;
    public bool setPosition;
    public bool isImage;

    public SeasonalPackManager.PackType packType;
    public PackThemeImage[] packThemeImage;
    public PackThemeText[] packThemeText;
    public PackThemePosition[] packThemePosition;
    
    public void SetTheme(SeasonalPackManager.PackType selectPackType)
    {
        // setActive wins over setStyle, and setPosition is only read inside the setStyle branch.
        if (setActive)
        {
            gameObject.SetActive(selectPackType == packType);
        }
        else if(setStyle)
        {
            if (isImage)
            {
                Image img = GetComponent<Image>();
                // A null result means no entry for this type, so the sprite and tint stay
                // unchanged.
                PackThemeImage? _packThemeImage = GetPackThemeImage(selectPackType);
                if (_packThemeImage != null) { 
                    img.sprite = _packThemeImage.Value.packImage;
                    img.color = _packThemeImage.Value.tintColor;
                }
            }
            else
            {
                TMPro.TextMeshProUGUI text = GetComponent<TMPro.TextMeshProUGUI>();
                PackThemeText? _packThemeText = GetPackThemeText(selectPackType);
                if (_packThemeText != null)
                {
                    text.fontSharedMaterial = _packThemeText.Value.fontMaterial;
                    text.color = _packThemeText.Value.fontColor;
                }
            }
            if (setPosition)
            {
                GetComponent<RectTransform>().anchoredPosition = GetAnchoredPosition(selectPackType);
            }
        }
    }

    /// <summary>
    /// Returns the first entry with a matching packType; an empty array or no match gives
    /// Vector2.zero, which puts the element on its anchor.
    /// </summary>
    private Vector2 GetAnchoredPosition(SeasonalPackManager.PackType packType)
    {
        if (packThemePosition.Length == 0)
        {
            return Vector2.zero;
        }
        for(int i = 0; i < packThemePosition.Length; i++)
        {
            if (packThemePosition[i].packType == packType)
            {
                return packThemePosition[i].position;
            }
        }
        return Vector2.zero;
    }
    /// <summary>
    /// Returns null rather than a default entry when nothing matches, so callers can leave the
    /// style alone.
    /// </summary>
    private PackThemeImage? GetPackThemeImage(SeasonalPackManager.PackType packType)
    {
        if (packThemeImage.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < packThemeImage.Length; i++)
        {
            if (packThemeImage[i].packType == packType)
            {
                return packThemeImage[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same search as GetPackThemeImage, over the text entries.
    /// </summary>
    private PackThemeText? GetPackThemeText(SeasonalPackManager.PackType packType)
    {
        if (packThemeText.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < packThemeText.Length; i++)
        {
            if (packThemeText[i].packType == packType)
            {
                return packThemeText[i];
            }
        }
        return null;
    }
}
