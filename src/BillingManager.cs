using UnityEngine;
using Welrinor;

/// <summary>
/// The game's store.
/// </summary>
public class BillingManager : WelrinorSingleton<BillingManager>
{
	/// <summary>
	/// What a product gives: gems, or the four counts of a boost pack.
	/// </summary>
	public class Currency
	{
		public int Gold;
		public int[] Boosts = new int[0];

		public static Currency FromGold(int gold)
		{
			return new Currency { Gold = gold };
		}

		public static Currency FromBoost(int first, int second, int third, int fourth)
		{
			return new Currency { Boosts = new[] { first, second, third, fourth } };
		}

		public static Currency Empty()
		{
			return new Currency();
		}
	}

	/// <summary>
	/// Connects to the device's store.
	/// </summary>
	public void Initialize()
	{
		UM_InAppPurchaseManager.Client.Connect();
	}

	/// <summary>
	/// The product's reward as AppConfig lists it, before the price factor and the sale.
	/// </summary>
	public Currency GetOrigRewardNumber(string productId)
	{
		return AppConfig.GetOrigRewardNumber(productId);
	}

	/// <summary>
	/// The gems a product gives before the price factor and the sale.
	/// </summary>
	public int GetBaseGems(string productId)
	{
		return GetOrigRewardNumber(productId).Gold;
	}

	/// <summary>
	/// The reward now: its gems times the price factor (AppConfig.ConfigAdjustFactor) and, with the sale, that many
	/// percent more; for example 250 gems at a factor of 1 and a 50% sale give 375. A pack's boosts stay as listed.
	/// </summary>
	public Currency GetRewardNumber(string productId, bool withSale = true)
	{
		Currency reward = GetOrigRewardNumber(productId);
		int sale = withSale ? WelrinorSingleton<SaleManager>.Instance.GetIAPSale() : 0;
		reward.Gold = Mathf.RoundToInt(reward.Gold * AppConfig.ConfigAdjustFactor * (100 + sale) / 100f);
		return reward;
	}

	/// <summary>
	/// How many percent more gems the product gives now than its base; 0 for one without gems.
	/// </summary>
	public int GetDiscountPercentage(string productId, bool withSale = true)
	{
		int baseGems = GetBaseGems(productId);
		if (baseGems == 0)
			return 0;
		return (GetRewardNumber(productId, withSale).Gold - baseGems) * 100 / baseGems;
	}

	/// <summary>
	/// Asks the store to buy the product; the source says where the player bought it, for the log.
	/// </summary>
	public void Purchase(string productId, string source)
	{
		WelrinorLog.Info("BillingManager Purchase " + productId + " from " + source);
		UM_InAppPurchaseManager.Client.Purchase(productId);
	}
}
