namespace Welrinor.Dalmelix.API
{
	/// <summary>
	/// A purchase made on the App Store, for the cloud to check its receipt: the purchase, the device and game it was
	/// made on, and where the player stood (time zone, gems, level, stars).
	/// </summary>
	public class ValidateRequestApple
	{
		public string TransactionId { get; set; }
		public string Receipt { get; set; }
		public string ProductId { get; set; }
		public string ProductName { get; set; }
		public float Price { get; set; }
		public string Currency { get; set; }
		public string AdvertiserId { get; set; }
		public string GameId { get; set; }
		public string UserId { get; set; }
		public int TimeZone { get; set; }
		public int Gems { get; set; }
		public int Level { get; set; }
		public int Stars { get; set; }

		public ValidateRequestApple(string transactionId, string receipt, string productId, string productName, float price, string currency,
			string advertiserId, string gameId, string userId, int timeZone, int gems, int level, int stars)
		{
			TransactionId = transactionId;
			Receipt = receipt;
			ProductId = productId;
			ProductName = productName;
			Price = price;
			Currency = currency;
			AdvertiserId = advertiserId;
			GameId = gameId;
			UserId = userId;
			TimeZone = timeZone;
			Gems = gems;
			Level = level;
			Stars = stars;
		}

		public string ToJson()
		{
			return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.None, string.Empty);
		}
	}
}
