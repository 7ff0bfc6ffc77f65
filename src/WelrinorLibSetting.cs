using UnityEngine;

/// <summary>
/// The build's store, an asset loaded from Resources/WelrinorLibSetting. Without one the build is for no Amazon store.
/// </summary>
public class WelrinorLibSetting : ScriptableObject
{
	const string ASSET_PATH = "WelrinorLibSetting";

	public bool amazon;
	public bool amazonUnderground;

	static WelrinorLibSetting Load()
	{
		return Resources.Load<WelrinorLibSetting>(ASSET_PATH);
	}

	public static bool IsAmazon()
	{
		return Load().amazon;
	}

	public static bool IsAmazonUnderground()
	{
		return Load().amazonUnderground;
	}
}
