using System;
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// The screen's gift animation: a gift's icons fly from where it was won to the destination through the GiftEffect,
/// and the gift is awarded through GiftManager as they land. The GiftEffect needs an entry for each gift type given.
/// </summary>
public class GiftUI : WelrinorSingletonSafe<GiftUI>
{
	const int MAX_ICONS = 10;

	public GiftEffect giftEffect;
	public Transform destination;
	public float travelTime = 1f;

	/// <summary>
	/// One icon for each of the gift's quantity, up to MAX_ICONS; they start at initialPos when it is given.
	/// </summary>
	public void GiveGift(GiftManager.GiftReward reward, Vector3? initialPos = null, Action onAwarded = null)
	{
		if (initialPos.HasValue)
			giftEffect.transform.position = initialPos.Value;
		giftEffect.Show(reward.type, destination, travelTime, Mathf.Clamp(reward.quantity, 1, MAX_ICONS), () =>
		{
			WelrinorSingleton<GiftManager>.Instance.AwardGiftImmediately(reward);
			if (onAwarded != null)
				onAwarded();
		}, true);
	}

	public void GiveGifts(List<GiftManager.GiftReward> gifts)
	{
		foreach (GiftManager.GiftReward gift in gifts)
			GiveGift(gift);
	}
}
