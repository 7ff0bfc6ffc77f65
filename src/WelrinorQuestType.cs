/// <summary>
/// What a quest's task counts: bubbles of a colour popped, baby birds rescued, boosts used, dragons killed or stars
/// collected.
/// </summary>
public enum WelrinorQuestType
{
	REGULAR,
	BABY_BIRD,
	BOOST,
	DRAGON,
	STARS
}
