/*
 * Gift-sharing singleton whose CanAwardGift returns false and whose Initialize does nothing.
 */
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GiftSharingManager : WelrinorSingleton<GiftSharingManager>
{
	private const int GIFT_ENABLE_LEVEL = 50;

	public bool CanAwardGift()
	{
		return false;
	}

	public void Initialize()
	{
	}
}
