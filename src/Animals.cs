/// <summary>
/// The creatures in the map's background.
/// </summary>
public enum Animals
{
	None = -1,
	Bg_Creature_1,
	Bg_Creature_2,
	Bg_Creature_3,
	Bg_Creature_4,
	Bg_Creature_5,
	Bg_Creature_6,
	Bg_Creature_7,
	Bg_Creature_8,
	HANA
}
