/*
 * Singleton whose Initialize runs no code, so the call has no effect.
 */
using Welrinor;

public class WelrinorPushNotification : WelrinorSingleton<WelrinorPushNotification>
{
	public void Initialize()
	{
	}
}
