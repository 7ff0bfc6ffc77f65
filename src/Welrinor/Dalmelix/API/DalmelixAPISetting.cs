using UnityEngine;

namespace Welrinor.Dalmelix.API
{
	/// <summary>
	/// The cloud API's settings, an asset loaded from Resources/DalmelixAPISetting. Without one they are empty.
	/// </summary>
	public class DalmelixAPISetting : ScriptableObject
	{
		const string ASSET_PATH = "DalmelixAPISetting";

		public string gameId = "";
		public string apiKey = "";
		public bool logging;
		public bool testing;

		static DalmelixAPISetting Load()
		{
			return Resources.Load<DalmelixAPISetting>(ASSET_PATH);
		}

		public static string getGameId()
		{
			return Load().gameId;
		}

		public static string getAPIKey()
		{
			return Load().apiKey;
		}

		public static bool isLogging()
		{
			return Load().logging;
		}

		public static bool isTesting()
		{
			return Load().testing;
		}
	}
}
