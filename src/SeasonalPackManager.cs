using UnityEngine;
using Welrinor;

/// <summary>
/// The seasonal packs and the seasons they belong to, read from the game's clock.
/// </summary>
public class SeasonalPackManager : WelrinorSingleton<SeasonalPackManager>
{
	const string PURCHASED_KEY = "PackPurchased_";

	public enum PackType
	{
		WELCOME,
		PREMIUM,
		INDEPENDENCE,
		CHRISTMAS
	}

	/// <summary>
	/// December, on the clock that a change of the device's clock can't move.
	/// </summary>
	public bool IsChristmas
	{
		get { return UnbiasedTime.Instance.Now().Month == 12; }
	}

	/// <summary>
	/// July, the month of Independence Day, on the same clock.
	/// </summary>
	public bool IsIndependence
	{
		get { return UnbiasedTime.Instance.Now().Month == 7; }
	}

	/// <summary>
	/// Whether the player has bought the pack, as the save keeps it.
	/// </summary>
	public bool IsPackPurchased(PackType pack)
	{
		return PlayerPrefs.GetInt(PURCHASED_KEY + pack, 0) == 1;
	}
}
