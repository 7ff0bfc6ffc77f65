using System;
using Google2u;
using UnityEngine;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// The game's words in the player's language: the device's language where the localization table has a column for
/// it, else English. The language is read again when the game comes back from the background, and LanguageChanged
/// fires when it has changed.
/// </summary>
public class TextStrings : WelrinorSingleton<TextStrings>
{
	const string ENGLISH = "EN";

	public static event Action LanguageChanged;

	string languageCode;

	public string LanguageCode
	{
		get
		{
			if (languageCode == null)
				languageCode = DeviceLanguageCode();
			return languageCode;
		}
	}

	/// <summary>
	/// The language's script needs the Unicode font (the HEADER_VALUE_4 row says "Unicode").
	/// </summary>
	public bool IsUnicode
	{
		get { return Header(rowIds.HEADER_VALUE_4) == "Unicode"; }
	}

	/// <summary>
	/// The language is written right to left (the HEADER_VALUE_3 row says "RTL").
	/// </summary>
	public static bool IsRTL
	{
		get { return Instance.Header(rowIds.HEADER_VALUE_3) == "RTL"; }
	}

	public bool IsEnglish()
	{
		return LanguageCode == ENGLISH;
	}

	public static string Get(rowIds rowId)
	{
		return Localization.Instance.GetRow(rowId).GetStringData(Instance.LanguageCode);
	}

	public static string GetFmt(rowIds rowId, params object[] args)
	{
		return string.Format(Get(rowId), args);
	}

	string Header(rowIds header)
	{
		return Localization.Instance.GetRow(header).GetStringData(LanguageCode);
	}

	/// <summary>
	/// The code of the column whose HEADER_UNITY_CODE names the device's language.
	/// </summary>
	static string DeviceLanguageCode()
	{
		string[] codes = Localization.Instance.GetRow(rowIds.HEADER_CODE).columns;
		int column = Array.IndexOf(Localization.Instance.GetRow(rowIds.HEADER_UNITY_CODE).columns, Application.systemLanguage.ToString());
		return column >= 0 ? codes[column] : ENGLISH;
	}

	protected override void RefreshPause()
	{
		base.RefreshPause();
		string code = DeviceLanguageCode();
		if (code == LanguageCode)
			return;
		languageCode = code;
		if (LanguageChanged != null)
			LanguageChanged();
	}
}
