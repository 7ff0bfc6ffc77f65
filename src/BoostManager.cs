using Welrinor;

public class BoostManager : WelrinorSingleton<BoostManager>
{
	public void Initialize()
	{
	}
}
