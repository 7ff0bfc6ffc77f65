using UnityEngine;
using Welrinor;

public class WelrinorIdentifiers : WelrinorSingleton<WelrinorIdentifiers>
{
	/// <summary>
	/// The device's advertising id; empty until the device has given it, and on a device without one.
	/// </summary>
	public string AdvertiserId = string.Empty;

	public void Initialize()
	{
		Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) => AdvertiserId = advertisingId);
	}
}
