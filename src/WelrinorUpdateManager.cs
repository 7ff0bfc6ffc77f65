using Welrinor;

public class WelrinorUpdateManager : WelrinorSingleton<WelrinorUpdateManager>
{
	public void Initialize()
	{
	}
}
