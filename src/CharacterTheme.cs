/// <summary>
/// The player characters; Random lets the game pick an unlocked one.
/// </summary>
public enum CharacterTheme
{
	None = -1,
	Random,
	PlrCharacter_1,
	PlrCharacter_2,
	PlrCharacter_3,
	PlrCharacter_4,
	PlrCharacter_5,
	PlrCharacter_6,
	PlrCharacter_7
}
