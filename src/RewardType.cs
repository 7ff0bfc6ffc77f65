/// <summary>
/// What a social reward gives: GOLD gives gems, BOOST gives lives.
/// </summary>
public enum RewardType
{
	GOLD,
	BOOST
}
