using Welrinor;

public class FacebookManager : WelrinorSingleton<FacebookManager>
{
	public void Initialize()
	{
	}
}
