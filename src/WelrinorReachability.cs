using UnityEngine;
using Welrinor;

/// <summary>
/// Whether the device can reach the internet.
/// </summary>
public class WelrinorReachability : WelrinorSingleton<WelrinorReachability>
{
	public bool IsOffline
	{
		get { return Application.internetReachability == NetworkReachability.NotReachable; }
	}
}
