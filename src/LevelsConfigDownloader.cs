using Welrinor;

public class LevelsConfigDownloader : WelrinorSingleton<LevelsConfigDownloader>
{
	public void Initialize()
	{
	}
}
