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

	public void Initialize()
	{
	}
}
