/*
 * Holds no state of its own, and its Initialize returns without doing anything.
 */
using Welrinor;

public class PlayGiftManager : WelrinorSingleton<PlayGiftManager>
{
	public void Initialize()
	{
	}
}
