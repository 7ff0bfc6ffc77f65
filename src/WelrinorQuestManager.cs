using Welrinor;

public class WelrinorQuestManager : WelrinorSingleton<WelrinorQuestManager>
{
	public void Initialize()
	{
	}
}
