/// <summary>
/// The tutorials the guide shows: each has its messages, and most a demo board.
/// </summary>
public enum TutorialType
{
	Aim,
	RescueBird,
	SwapBubble,
	ReboundShot,
	Bomb,
	Magic,
	DragonLevel,
	Fireball,
	DragonPowers,
	Snake
}
