/// <summary>
/// The moments of play that the characters, the dragon and the rescued birds react to.
/// </summary>
public enum SpecialState
{
	BirdRescued,
	EnemyHit,
	Combo,
	BubbleHit,
	BubbleMiss,
	AngryBoss,
	BeforeBurst
}
