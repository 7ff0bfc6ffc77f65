/*
 * Singleton on WelrinorSingleton; its Initialize has an empty body, so calling it changes nothing.
 */
using Welrinor;

public class WelrinorDynamicLink : WelrinorSingleton<WelrinorDynamicLink>
{
	public void Initialize()
	{
	}
}
