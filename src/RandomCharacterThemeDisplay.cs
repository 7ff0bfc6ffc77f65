using UnityEngine;
using Welrinor;

/// <summary>
/// The preview of the Random character, which stands for the unlocked characters the game picks among.
/// </summary>
public class RandomCharacterThemeDisplay : MonoBehaviour
{
	/// <summary>
	/// Shows the preview, and of the character items given, the unlocked ones.
	/// </summary>
	public void Refresh(CharacterThemeDisplayItem[] characters = null)
	{
		gameObject.SetActive(true);
		if (characters == null)
			return;
		foreach (CharacterThemeDisplayItem character in characters)
			character.gameObject.SetActive(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(character.me));
	}
}
