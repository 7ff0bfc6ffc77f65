/// <summary>
/// BoostManager saves each count under the member's name, so renaming one loses its saved count.
/// </summary>
public enum BoostType
{
	None = -1,
	Bomb,
	Magic,
	Arrow,
	Splash,
	Fireball,
	PlusBalls,
	Snake,
	ThreeBubbles,
	PeekUp,
	DoubleScore
}
