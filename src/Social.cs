/// <summary>
/// The Facebook app ids of the studio's games, whose players the game knows as friends across games.
/// </summary>
public static class Social
{
	public const string FB_GAME_ID_PET_RESCUE = "YOUR_FB_GAME_ID_PET_RESCUE";
	public const string FB_GAME_ID_BABY_WITCH = "YOUR_FB_GAME_ID_BABY_WITCH";
	public const string FB_GAME_ID_VEGGIE_PARRTY = "YOUR_FB_GAME_ID_VEGGIE_PARTY";
	public const string FB_GAME_ID_BUBBLE_BLOSSOM = "YOUR_FB_GAME_ID_BUBBLE_BLOSSOM";
	public const string FB_GAME_ID_BIRD_BUBBLE_POP = "YOUR_FB_GAME_ID_BIRD_BUBBLE_POP";
	public const string FB_GAME_ID_SHOOTER_WITCH = "YOUR_FB_GAME_ID_SHOOTER_WITCH";
	public const string FB_GAME_ID_BUBBLE_BIRDS = "YOUR_FB_GAME_ID_BUBBLE_BIRDS";
	public const string FB_GAME_ID_GUMMY_POP = "YOUR_FB_GAME_ID_GUMMY_POP";
	public const string FB_GAME_ID_BUBBLE_FARMER = "YOUR_FB_GAME_ID_BUBBLE_FARMER";
	public const string FB_GAME_ID_BUBBLE_FROZEN = "YOUR_FB_GAME_ID_BUBBLE_FROZEN";
	public const string FB_GAME_ID_SPACE_CATS = "YOUR_FB_GAME_ID_SPACE_CATS";
}
