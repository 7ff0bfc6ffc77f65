/// <summary>
/// Why the player's items changed.
/// </summary>
public enum ReasonLabel
{
	Unknown,
	BossDefeated,
	FbGifts,
	LifeBuy,
	SocialReward
}
