/*
 * Holds no state of its own, and its Initialize returns without doing anything.
 */
using Welrinor;

public class InMemoryMap : WelrinorSingleton<InMemoryMap>
{
	public void Initialize()
	{
	}
}
