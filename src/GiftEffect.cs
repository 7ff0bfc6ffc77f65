/*
 * Looks up one gift type's settings in an inspector table, shows that gift's icon, and sets up and
 * starts a MoveMe flight toward the destination.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class GiftEffect : MonoBehaviour {

	[Serializable]
	struct GiftEffectData
	{
		public GiftManager.GiftType giftType;
		public Vector2 size;
		public float delayTime;
		public GameObject toSpawn;
	}

	[SerializeField] private GiftEffectData[] giftEffectsData;
	[SerializeField] private MoveMe moveMe;
	[SerializeField] private Image image;

	public void Show(GiftManager.GiftType giftType, Transform destination, float travelTime, int count, Action onMoveReach, bool unscaledTime)
	{
		// Null means the type has no entry; then nothing is shown or moved.
		GiftEffectData? giftData = GetEffectData(giftType);
		if(giftData != null)
		{
			image.sprite = WelrinorSingleton<GiftManager>.Instance.GetGiftIcon(giftType);

			// size holds the range: x is the minimum and y is the maximum.
			moveMe.minSize = giftData.Value.size.x;
			moveMe.maxSize = giftData.Value.size.y;
			moveMe.toSpawn = giftData.Value.toSpawn;
			moveMe.destination = destination;
			moveMe.delay = giftData.Value.delayTime;
			moveMe.travelTime = travelTime;
			moveMe.Show(count, onMoveReach, unscaledTime);
		}
	}

	GiftEffectData? GetEffectData(GiftManager.GiftType giftType)
	{
		// Scans the table in order, and the first entry with a matching type wins.
		for(int i=0; i<giftEffectsData.Length; i++)
		{
			if(giftType == giftEffectsData[i].giftType)
			{
				return giftEffectsData[i];
			}
		}
		return null;
	}
}
