/*
 * Gives one shared WelrinorSingleton instance; calling Initialize changes no state.
 */
using Welrinor;

public class AppInfoReader : WelrinorSingleton<AppInfoReader>
{
	public void Initialize()
	{
	}
}
