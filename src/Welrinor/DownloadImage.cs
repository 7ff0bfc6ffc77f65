namespace Welrinor
{
	public class DownloadImage : WelrinorSingleton<DownloadImage>
	{
		public void Initialize()
		{
		}
	}
}
