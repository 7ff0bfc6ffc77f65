/// <summary>
/// The birds to rescue: the attacking ones and the ones that fly away when freed.
/// </summary>
public enum RescueBirdTheme
{
	None = -1,
	Attacking_Bird_First,
	FlyAway_Bird_Pink,
	FlyAway_Bird_Green,
	FlyAway_Bird_Yellow,
	FlyAway_Bird_Purple,
	FlyAway_Bird_Blue,
	FlyAway_Bird_Red,
	Attacking_Bird_Second,
	Bird_DarkGreen_Obsolete,
	Bird_LightGreen_Obsolete
}
