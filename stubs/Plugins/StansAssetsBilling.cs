// Stand-in for Stan's Assets' in-app purchases (Ultimate Mobile): the client's connection to the device's store, the
// products the host lists (each with its localized price) and purchases. The store answers unpaid: a purchase is only
// asked for (the host can read which), never paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
	public string LocalizedPrice;
}

public class UM_InAppClient : SA.Common.Pattern.Singleton<UM_InAppClient>
{
	/// <summary>Host API: the device's store answers, so Connect connects.</summary>
	public bool StoreAvailable;
	/// <summary>Host API: the products the store sells.</summary>
	public readonly List<UM_InAppProduct> Products = new List<UM_InAppProduct>();
	/// <summary>Host API: the products a purchase was asked for, oldest first.</summary>
	public readonly List<string> Requested = new List<string>();

	public bool IsConnected { get; private set; }

	public event Action<UM_BillingConnectionResult> OnServiceConnected;

	public void Connect()
	{
		IsConnected = StoreAvailable;
		OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = IsConnected });
	}

	public void Purchase(string productId) { Requested.Add(productId); }
}

public static class UM_InAppPurchaseManager
{
	public static UM_InAppClient Client { get { return UM_InAppClient.Instance; } }

	/// <summary>Null for a product the store does not sell.</summary>
	public static UM_InAppProduct GetProductById(string id) { return Client.Products.Find(p => p.id == id); }
}
