using Welrinor;

public class AppInstallChecker : WelrinorSingleton<AppInstallChecker>
{
	public void Initialize()
	{
	}
}
