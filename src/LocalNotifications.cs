using Welrinor;

public class LocalNotifications : WelrinorSingleton<LocalNotifications>
{
	public void Initialize()
	{
	}
}
