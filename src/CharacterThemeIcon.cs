/*
 * Keeps the Image showing the current character theme's icon. It refreshes on enable and on every
 * BubbleThemeManager.ThemeChanged while enabled, and unsubscribes on disable.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CharacterThemeIcon : MonoBehaviour
{
	Image iconImg;

	void Awake()
	{
		iconImg = GetComponent<Image>();
	}

	void OnEnable()
	{
		UpdateCharacterIcon();
		// Removing first prevents a double subscription.
		BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
		BubbleThemeManager.ThemeChanged += UpdateCharacterIcon;
	}

	void OnDisable()
	{
		BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
	}

	void UpdateCharacterIcon()
	{
		CharacterTheme currentTheme = WelrinorSingleton<BubbleThemeManager>.Instance.CharTheme;
		iconImg.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetCharacterIcon(currentTheme);
	}
}
