/*
 * The first Instance read makes it, kept across scenes; Initialize has no effect.
 */
using Welrinor;

public class ViewPortRectManager : WelrinorSingleton<ViewPortRectManager>
{
	public void Initialize()
	{
	}
}
