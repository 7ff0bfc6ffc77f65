/*
 * Points the base blinker at the character's Normal images folder before the base enable logic
 * runs.
 */
using UnityEngine;

public class CharacterThemeImageBlinker : ResourceImageBlinker
{
	public CharacterTheme me;

	void OnEnable()
	{
		folderPath = GetPath();
		base.OnEnable();
	}

	string GetPath()
	{
		return "GameCharacters/" + me + "/Images/Normal/";
	}
}
