/*
 * Holds no state of its own, and its Initialize returns without doing anything.
 */
using Welrinor;

public class LevelUpMonitor : WelrinorSingleton<LevelUpMonitor>
{
	public void Initialize()
	{
	}
}
