/*
 * Gives one shared WelrinorSingleton instance whose Initialize changes no state.
 */
using Welrinor;

public class BonusLevelManager : WelrinorSingleton<BonusLevelManager>
{
	public void Initialize()
	{
	}
}
