using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TweenImageAlpha : MonoBehaviour
{
    Image img;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    void OnEnable()
    {
        // Color components are 0-1, so alpha 255 is clamped to fully opaque. The image then fades
        // to transparent over 3 seconds, from full alpha again after an earlier fade.
        img.color = new Color(0, 0, 0, 255);
        img.canvasRenderer.SetAlpha(1f);
        img.CrossFadeAlpha(0, 3, false);
    }

    void Update()
    {
    }
}
