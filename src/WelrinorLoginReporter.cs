/*
 * Singleton on WelrinorSingleton; Initialize has no body code, so calling it does nothing.
 */
using Welrinor;

public class WelrinorLoginReporter : WelrinorSingleton<WelrinorLoginReporter>
{
	public void Initialize()
	{
	}
}
