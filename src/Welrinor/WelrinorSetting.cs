namespace Welrinor
{
	public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
	{
		public void Initialize()
		{
		}
	}
}
