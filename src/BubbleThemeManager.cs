using Welrinor;

public class BubbleThemeManager : WelrinorSingleton<BubbleThemeManager>
{
	public void Initialize()
	{
	}
}
