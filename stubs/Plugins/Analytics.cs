// Stand-ins for the analytics services that can't be had here: Stan's Assets' Google Analytics client and Firebase
// Analytics. Nothing is sent; each keeps the hits it was given, for a test to read.
using System.Collections.Generic;
using System.Linq;

namespace SA.Analytics.Google
{
	public enum HitType { PageView, Event, CampaignView }

	/// <summary>The plug-in's own client, set up from its settings.</summary>
	public static class Manager
	{
		public static Client Client { get; internal set; } = new Client();
	}

	public class Client
	{
		public readonly List<string[]> EventHits = new List<string[]>();
		/// <summary>The hits built with CreateHit and sent, each its type and its fields.</summary>
		public readonly List<string> SentHits = new List<string>();
		string hit;

		public void CreateHit(HitType type) { hit = type.ToString(); }

		public void SetCampaignSource(string source) { hit += " source=" + source; }

		public void SetCampaignName(string name) { hit += " name=" + name; }

		public void Send() { SentHits.Add(hit); }

		public void SendEventHit(string category, string action, string label = null, int value = -1, string extra = null)
		{
			EventHits.Add(new[] { category, action, label, value.ToString(), extra });
		}
	}
}

namespace Firebase.Analytics
{
	public class Parameter
	{
		public Parameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }
		public string Value { get; }
	}

	public static class FirebaseAnalytics
	{
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, parameters.ToDictionary(p => p.Name, p => p.Value)));
		}

		public const string EventViewItem = "view_item";
		public const string ParameterItemCategory = "item_category";
		public const string ParameterItemName = "item_name";
	}
}
