using Welrinor;

/// <summary>
/// The game's settings from the server; config stays null until they have come.
/// </summary>
public class ConfigDownloader : WelrinorSingleton<ConfigDownloader>
{
	public Config config;

	public class Config
	{
		public Setting setting;
	}

	public class Setting
	{
		/// <summary>
		/// The server's factor on prices and rewards.
		/// </summary>
		public float Adjust = 1f;

		/// <summary>
		/// The in-app sale: how many percent more gems the store gives; 0 for none.
		/// </summary>
		public int IAPSale;
	}
}
