/*
 * Hides its own GameObject on enable whenever GiftSharingManager says no gift can be awarded.
 */
using UnityEngine;
using Welrinor;

public class GiftSharingIcon : MonoBehaviour
{
	private void OnEnable()
	{
		gameObject.SetActive(GiftSharingManager.Instance.CanAwardGift());
	}
}
