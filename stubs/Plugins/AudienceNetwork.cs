// Stand-in for Facebook Audience Network's ad settings: the test devices added are kept (the host reads them).
using System.Collections.Generic;

namespace AudienceNetwork
{
	public static class AdSettings
	{
		/// <summary>Host API: the ids added, oldest first.</summary>
		public static readonly List<string> TestDevices = new List<string>();

		public static void AddTestDevice(string deviceID) { TestDevices.Add(deviceID); }
	}
}
