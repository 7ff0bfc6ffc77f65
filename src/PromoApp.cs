using System;

/// <summary>
/// One of the maker's other games, as the cross promotion shows it.
/// </summary>
[Serializable]
public class PromoApp
{
	public string name;
	/// <summary>
	/// The game's page in the store.
	/// </summary>
	public string url;
	public string[] iconUrls;
	public string[] interstitialUrls;
}
