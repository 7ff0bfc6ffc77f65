/*
 * Singleton on WelrinorSingleton; its Initialize has an empty body and does nothing.
 */
using Welrinor;

public class WelrinorPushManager : WelrinorSingleton<WelrinorPushManager>
{
	public void Initialize()
	{
	}
}
