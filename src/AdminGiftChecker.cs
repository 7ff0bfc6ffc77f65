/*
 * Gives one shared WelrinorSingleton instance whose Initialize changes no state.
 */
using Welrinor;

public class AdminGiftChecker : WelrinorSingleton<AdminGiftChecker>
{
	public void Initialize()
	{
	}
}
