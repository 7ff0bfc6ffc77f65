/*
 * Singleton whose Initialize is empty; calling it leaves all state unchanged.
 */
using Welrinor;

public class WelrinorMapAchievementManager : WelrinorSingleton<WelrinorMapAchievementManager>
{
	public void Initialize()
	{
	}
}
