/*
 * Tests read the Localization table through TextStrings. It uses the device language when the
 * table has it, falls back to English otherwise, and raises LanguageChanged when a resume finds a
 * new language.
 */
using Google2u;
using UnityEngine;
using Welrinor;
using Xunit;
using rowIds = Google2u.Localization.rowIds;

public class TextStringsTests : GameTest
{
	[Fact]
	public void TextComesInTheDeviceLanguageWhereTheTableHasIt()
	{
		string play = Localization.Instance.GetRow(rowIds.ID_PLAY).GetStringData("EN");
		Assert.False(string.IsNullOrEmpty(play));
		Assert.Equal(play, TextStrings.Get(rowIds.ID_PLAY));
		Assert.Contains("5", TextStrings.GetFmt(rowIds.ID_PLUS_BALLS, 5));
		Assert.True(TextStrings.Instance.IsEnglish());

		using (new Languages("FR", "French", "LTR", "Latin"))
		{
			Player.Reset();
			// German is not in the table, so the English text comes back.
			Application.systemLanguage = SystemLanguage.German;
			Assert.Equal(play, TextStrings.Get(rowIds.ID_PLAY));

			Player.Reset();
			Application.systemLanguage = SystemLanguage.French;
			Assert.Equal("FR:" + play, TextStrings.Get(rowIds.ID_PLAY));
			Assert.Equal("FR", TextStrings.Instance.LanguageCode);
			Assert.False(TextStrings.Instance.IsEnglish());
		}
	}

	[Fact]
	public void ComingBackWithAnotherDeviceLanguageChangesTheLanguage()
	{
		using (new Languages("FR", "French", "LTR", "Latin"))
		{
			int changes = 0;
			System.Action changed = () => changes++;
			// LanguageChanged is static, so the handler is removed in finally to keep it from
			// counting changes in later tests.
			TextStrings.LanguageChanged += changed;
			try
			{
				Assert.Equal("EN", TextStrings.Instance.LanguageCode);
				Player.Pause(true);
				Player.Pause(false);
				// A resume with the language unchanged raises nothing; only the switch to French
				// raises, once.
				Assert.Equal(0, changes);

				Application.systemLanguage = SystemLanguage.French;
				Player.Pause(true);
				Player.Pause(false);
				Assert.Equal(1, changes);
				Assert.Equal("FR", TextStrings.Instance.LanguageCode);
			}
			finally
			{
				TextStrings.LanguageChanged -= changed;
			}
		}
	}

	[Fact]
	public void RowsAreFoundByCodeAndAnUnknownCodeLogs()
	{
		Assert.Same(Localization.Instance.GetRow(rowIds.ID_SHARE), Localization.Instance.GetRow("ID_SHARE"));
		Assert.Equal(Localization.Instance.Rows.Count, Localization.Instance.rowNames.Length);

		Assert.Null(Localization.Instance.GetRow("ID_NOPE"));
		// The unknown name gives null and exactly one logged error.
		Assert.Equal(new[] { "Error: ID_NOPE is not a member of the rowIds enumeration." }, logs);
	}
}
