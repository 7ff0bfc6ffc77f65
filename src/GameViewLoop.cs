/// <summary>
/// A view of the game that loops, set up in the scene.
/// </summary>
[System.Serializable]
public class GameViewLoop
{
}
