using Google2u;
using UnityEngine;
using Xunit;
using rowIds = Google2u.Localization.rowIds;

public class ExtensionsTests : GameTest
{
	static string English(rowIds row)
	{
		return Localization.Instance.GetRow(row).GetStringData("EN");
	}

	[Fact]
	public void NamesAndDescriptionsComeFromTheTable()
	{
		Assert.Equal(English(rowIds.ID_BOMB), BoostType.Bomb.GetName());
		Assert.Equal(English(rowIds.ID_DOUBLE_SCORE), BoostType.DoubleScore.GetName());
		// The PlusBalls name and details are format strings filled with the boost ball count.
		Assert.Equal(string.Format(English(rowIds.ID_PLUS_BALLS), AppConfig.PLUS_BALLS_BOOST_BALLS), BoostType.PlusBalls.GetName());
		Assert.Equal(string.Format(English(rowIds.ID_PLUS_BALLS_DETAILS), AppConfig.PLUS_BALLS_BOOST_BALLS), BoostType.PlusBalls.GetDescription());
		Assert.Equal(English(rowIds.ID_PEEK_DESCRIPTION), BoostType.PeekUp.GetDescription());
		Assert.Equal(English(rowIds.ID_BIRDY_GREEN_ANI), Animals.Bg_Creature_3.GetName());
		Assert.Equal(English(rowIds.ID_RESCUE_ATTACK_TWO), RescueBirdTheme.Attacking_Bird_Second.GetName());
		// PlrCharacter_5 gives an empty name without logging, unlike None and Bg_Creature_5 below.
		Assert.Equal(string.Empty, CharacterTheme.PlrCharacter_5.GetName());
		Assert.Empty(logs);

		Assert.Equal(string.Empty, BoostType.None.GetName());
		Assert.Equal(string.Empty, Animals.Bg_Creature_5.GetName());
		// Errors are logged in call order, one per unknown value.
		Assert.Equal(new[] { "Error: Unknown Boost Get Name: None", "Error: GetName Animal item theme: Bg_Creature_5" }, logs);
	}

	[Fact]
	public void EnemyAndCharacterNamesStayEnglishInAnotherLanguage()
	{
		// Disposing the language restores the one in use before.
		using (new Languages("FR", "French", "LTR", "Latin"))
		{
			Application.systemLanguage = SystemLanguage.French;
			Assert.Equal(English(rowIds.ID_BOSS), EnemyTheme.Boss.GetName());
			Assert.Equal(English(rowIds.ID_PLY_CHARACTER2), CharacterTheme.PlrCharacter_2.GetName());
			// The test language marks translated text with "FR:"; the Boss and character names
			// skip translation and stay English, while Random and boost names are translated.
			Assert.Equal("FR:" + English(rowIds.ID_RANDOM), EnemyTheme.Random.GetName());
			Assert.Equal("FR:" + English(rowIds.ID_MAGIC), BoostType.Magic.GetName());
		}
	}

	[Fact]
	public void CategoryChecks()
	{
		Assert.True(BoostType.DoubleScore.IsPreLevelBoost());
		Assert.False(BoostType.Bomb.IsPreLevelBoost());
		Assert.True(BoostType.PeekUp.IsGameplayBoost());
		Assert.False(BoostType.None.IsSpecific());
		Assert.True(RescueBirdTheme.FlyAway_Bird_Green.IsFlyBird());
		Assert.False(RescueBirdTheme.Attacking_Bird_First.IsFlyBird());
		Assert.True(RescueBirdTheme.Attacking_Bird_First.IsDragonBird());
		Assert.True(Animals.Bg_Creature_4.IsSpecific());
		Assert.False(Animals.Bg_Creature_5.IsSpecific());
		Assert.True(CharacterTheme.PlrCharacter_7.IsSpecific());
		Assert.False(CharacterTheme.Random.IsSpecific());
		Assert.False(EnemyTheme.Random.IsSpecific());
		// Snake maps to bubble type 24; a boost with no bubble gives -1.
		Assert.Equal(24, BoostType.Snake.GetBoostBubbleType());
		Assert.Equal(-1, BoostType.PeekUp.GetBoostBubbleType());
	}
}
