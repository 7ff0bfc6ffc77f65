/*
 * Singleton whose Initialize runs no code; calling it has no effect.
 */
using Welrinor;

public class WelrinorEventManager : WelrinorSingleton<WelrinorEventManager>
{
	public void Initialize()
	{
	}
}
