using Welrinor;

/// <summary>
/// Spends the player's gems for the older dialogs.
/// </summary>
public class CoinManager : WelrinorSingleton<CoinManager>
{
	/// <summary>
	/// Takes the gems through ItemManager; false, taking nothing, when the player has too few.
	/// </summary>
	public bool Subtract(int gems)
	{
		return WelrinorSingleton<ItemManager>.Instance.TrySpendGems(gems, ReasonLabel.Unknown);
	}
}
