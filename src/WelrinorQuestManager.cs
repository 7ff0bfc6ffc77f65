using Welrinor;

public class WelrinorQuestManager : WelrinorSingleton<WelrinorQuestManager>
{
	/// <summary>
	/// The quest the player is on; null when there is none.
	/// </summary>
	public WelrinorQuest ActiveQuest { get; set; }

	public void Initialize()
	{
	}
}
