/// <summary>
/// The special bubbles that levels introduce one by one.
/// </summary>
public enum BubbleType
{
	BLACK_STONE,
	THUNDERBALL,
	STAR_BUBBLE,
	FROST_BUBBLE,
	STONE_BUBBLE,
	SKELETON_BUBBLE,
	MUSHROOM,
	SMILEY_BUBBLE
}
