using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Keeps the chosen character and dragon themes in PlayerPrefs, and tells ThemeChanged's listeners when one changes.
/// </summary>
public class BubbleThemeManager : WelrinorSingleton<BubbleThemeManager>
{
	const string CHAR_THEME_KEY = "BubbleThemeManager.CharTheme";
	const string DRAG_THEME_KEY = "BubbleThemeManager.DragTheme";

	public static event Action ThemeChanged;

	public CharacterTheme charTheme = CharacterTheme.PlrCharacter_1;
	public EnemyTheme dragTheme = EnemyTheme.Random;

	public CharacterTheme CharTheme
	{
		get { return charTheme; }
	}

	/// <summary>
	/// Reads back the themes chosen in an earlier run.
	/// </summary>
	public void Initialize()
	{
		charTheme = (CharacterTheme)PlayerPrefs.GetInt(CHAR_THEME_KEY, (int)charTheme);
		dragTheme = (EnemyTheme)PlayerPrefs.GetInt(DRAG_THEME_KEY, (int)dragTheme);
	}

	public void SetTheme(CharacterTheme theme)
	{
		charTheme = theme;
		PlayerPrefs.SetInt(CHAR_THEME_KEY, (int)theme);
		if (ThemeChanged != null)
			ThemeChanged();
	}

	public void SetTheme(EnemyTheme theme)
	{
		dragTheme = theme;
		PlayerPrefs.SetInt(DRAG_THEME_KEY, (int)theme);
		if (ThemeChanged != null)
			ThemeChanged();
	}
}
