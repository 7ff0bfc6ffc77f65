/// <summary>
/// One task of a quest: its type, what it counts (a bubble index for REGULAR, an enum member's name for the others),
/// how far the player is and where it is done.
/// </summary>
public class WelrinorQuestTask
{
	public WelrinorQuestType type;
	public string identifier;
	public int counter;
	public int endCounter;

	public bool IsCompleted()
	{
		return counter >= endCounter;
	}
}
