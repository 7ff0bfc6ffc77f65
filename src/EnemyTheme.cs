/// <summary>
/// The enemies (dragons), from the first minion up to the boss; Random lets the game pick an unlocked one.
/// </summary>
public enum EnemyTheme
{
	None = -1,
	Random,
	Minion_First,
	Minion_Second,
	Minion_Third,
	MiniBoss,
	Boss
}
