/*
 * A service kept for the whole run through Instance; Initialize does nothing.
 */
using Welrinor;

public class TwitterManager : WelrinorSingleton<TwitterManager>
{
	public void Initialize()
	{
	}
}
