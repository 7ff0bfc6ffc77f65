/*
 * On each enable, sets the Image sprite to the crying icon of the level's selected character.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class CharacterCryingFace : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<Image>().sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetCharacterCryingIcon(WelrinorSingletonScene<LevelCharacterManager>.Instance.selectedCharacter.me);
	}
}
