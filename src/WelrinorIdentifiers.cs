using Welrinor;

public class WelrinorIdentifiers : WelrinorSingleton<WelrinorIdentifiers>
{
	public void Initialize()
	{
	}
}
