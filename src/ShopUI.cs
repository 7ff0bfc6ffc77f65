using Welrinor;

/// <summary>
/// The gem shop.
/// </summary>
public class ShopUI : WelrinorSingletonSafe<ShopUI>
{
	/// <summary>
	/// Where the shop was opened from, given to a purchase as its source; empty when not known.
	/// </summary>
	public string ShopSource;
}
