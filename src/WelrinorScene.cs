using Welrinor;

/// <summary>
/// The scenes the game goes to from a level: the map (home) and the level itself, by their build indices.
/// </summary>
public enum WelrinorScene
{
	HOME = Constants.Levels.MAP,
	GAME = Constants.Levels.GAME
}
