/// <summary>
/// What a freed bird does: lands and roams, flies off the screen, or attacks the dragon.
/// </summary>
public enum BabyBirdType
{
	Landing_Bird,
	Fly_Away_Bird,
	Attacking_Bird
}
