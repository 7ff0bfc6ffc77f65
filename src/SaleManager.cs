using Welrinor;

public class SaleManager : WelrinorSingleton<SaleManager>
{
	public void Initialize()
	{
	}

	/// <summary>
	/// The in-app sale in percent that the server's settings give; 0 for none, or before they have come.
	/// </summary>
	public int GetIAPSale()
	{
		ConfigDownloader downloader = WelrinorSingleton<ConfigDownloader>.Instance;
		if (downloader.config == null || downloader.config.setting == null)
			return 0;
		return downloader.config.setting.IAPSale;
	}
}
