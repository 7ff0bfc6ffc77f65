using Welrinor;

public class WelrinorSocialRewarder : WelrinorSingleton<WelrinorSocialRewarder>
{
	public void Initialize()
	{
	}
}
