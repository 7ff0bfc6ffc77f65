/*
 * Singleton on WelrinorSingleton; Initialize has an empty body, so calling it changes nothing.
 */
using Welrinor;

public class WelrinorTween : WelrinorSingleton<WelrinorTween>
{
	public void Initialize()
	{
	}
}
