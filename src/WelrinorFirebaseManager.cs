/*
 * Singleton on WelrinorSingleton with an empty Initialize, so the call changes nothing.
 */
using Welrinor;

public class WelrinorFirebaseManager : WelrinorSingleton<WelrinorFirebaseManager>
{
	public void Initialize()
	{
	}
}
