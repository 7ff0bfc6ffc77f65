/*
 * Builds gift rewards, picks icons for them and chooses random gifts by weight. Delivery goes
 * through GiftUI's animated flow when a GiftUI exists and time is unscaled. Otherwise each gift is
 * applied at once to ItemManager or BoostManager by type. GiftReward carries a type, quantity and
 * reason, plus a fresh GUID Id for every instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class GiftManager : WelrinorSingleton<GiftManager>
{
	/// <summary>
	/// JACKPOT and UNKNOWN have no case in GetGiftIcon or AwardGiftImmediately, so both reach the
	/// default branches that log an error.
	/// </summary>
	public enum GiftType
	{
		JACKPOT     = 0,
		GEMS        = 1,
		LIFE        = 2,
		BOMB        = 3,
		COLORFUL    = 4,
		ARROW       = 6,
		FIREBALL    = 9,
		SNAKE       = 10,
		UNKNOWN     = 100,
	};

	public class GiftReward
	{
		public string       Id;
		public GiftType     type;
		public int          quantity;
		public ReasonLabel  reason;

		public GiftReward() : this(GiftType.UNKNOWN)
		{
		}

		public GiftReward(GiftType type) : this(type, 1, ReasonLabel.Unknown)
		{
		}

		public GiftReward(GiftType type, int quantity, ReasonLabel reason)
		{
			Id          = Guid.NewGuid().ToString();
			this.type   = type;
			this.quantity = quantity; 
			this.reason = reason;
		}

		public override string ToString()
		{
			return string.Format ("[{0}:{1}:{2}]", type.ToString (), quantity, reason);
		}

		/// <summary>
		/// Compares only type and quantity; Id and reason are ignored.
		/// </summary>
		public bool IsSameValue (GiftReward gift)
		{
			return type == gift.type && quantity == gift.quantity;
		}
	}

	public Sprite GetGiftIcon(GiftType type)
	{
		switch(type)
		{
			case GiftType.ARROW:        return SpriteLoader.Instance.GetBoostIconSprite(BoostType.Arrow);
			case GiftType.BOMB:         return SpriteLoader.Instance.GetBoostIconSprite(BoostType.Bomb);
			case GiftType.COLORFUL:     return SpriteLoader.Instance.GetBoostIconSprite(BoostType.Magic);
			case GiftType.FIREBALL:     return SpriteLoader.Instance.GetBoostIconSprite(BoostType.Fireball);
			case GiftType.SNAKE:        return SpriteLoader.Instance.GetBoostIconSprite(BoostType.Snake);
			case GiftType.GEMS:         return SpriteLoader.Instance.others.bonusLevelCoin;
			case GiftType.LIFE:         return SpriteLoader.Instance.itemSprites.life;
			default:
				WelrinorLog.Error("GiftManager.GetGiftIcon: Unknown gift Icon : " + type);
				return SpriteLoader.Instance.others.adminGift;
		}
	}

	/// <summary>
	/// Builds a bag with repeats as weights. Each unlocked boost gets 2 entries, or 3 when its
	/// stock is low (5 or fewer for arrow, bomb and magic; 3 or fewer for fireball and snake). Life
	/// gets 5 if lives are not full, gems 12, and jackpot 1. Example: arrow unlocked with 4 in
	/// stock, bomb unlocked with 10, lives full and coins on gives 3 + 2 + 12 = 17 entries, so gems
	/// come up 12 times in 17. The result always has quantity 1.
	/// </summary>
	public GiftReward GetRandomGift (bool includeJackpot = false, bool includeCoins = true, bool includeLife = true)
	{
		var         items = new List<GiftType> ();

		if (UnlockManager.Instance.IsUnlocked (BoostType.Arrow))
		{
			int count = 2;
			if (BoostManager.Instance.GetBoostCount (BoostType.Arrow) <= 5)
				count ++;
			items.AddN (GiftType.ARROW, count);
		}
		if (UnlockManager.Instance.IsUnlocked (BoostType.Bomb))
		{
			int count = 2;
			if (BoostManager.Instance.GetBoostCount (BoostType.Bomb) <= 5)
				count ++;
			items.AddN (GiftType.BOMB, count);
		}
		if (UnlockManager.Instance.IsUnlocked (BoostType.Magic))
		{
			int count = 2;
			if (BoostManager.Instance.GetBoostCount(BoostType.Magic) <= 5)
				count ++;
			items.AddN (GiftType.COLORFUL, count);
		}
		if (UnlockManager.Instance.IsUnlocked (BoostType.Fireball))
		{
			int count = 2;
			if (BoostManager.Instance.GetBoostCount (BoostType.Fireball) <= 3)
				count ++;
			items.AddN (GiftType.FIREBALL, count);
		}
		if (UnlockManager.Instance.IsUnlocked (BoostType.Snake))
		{
			int count = 2;
			if (BoostManager.Instance.GetBoostCount (BoostType.Snake) <= 3)
				count ++;
			items.AddN(GiftType.SNAKE, count);
		}
		if (includeLife && !ItemManager.Instance.IsLifeFull ())
		{
			items.AddN (GiftType.LIFE, 5);
		}

		// Gems are added even when excluded if nothing else qualified, so pickRandom never gets an
		// empty list.
		if (includeCoins || items.Count == 0)
			items.AddN (GiftType.GEMS, 12);
		
		if (includeJackpot)
			items.Add(GiftType.JACKPOT);
			
		return new GiftReward (WelrinorRandom.pickRandom (items));
	}

	public void GiveGifts(List<GiftReward> myGiftsList)
	{
		// The animated path is used only when a GiftUI exists and time runs at normal speed;
		// otherwise gifts are applied directly.
		if (GiftUI.HasInstance && Time.timeScale == 1f)
		{
			GiftUI.Instance.GiveGifts (myGiftsList);
		}
		else
		{
			foreach (var myGift in myGiftsList)
        	    AwardGiftImmediately (myGift);
		}
	}

	public void AddGems(int gems, ReasonLabel label, Vector3? initialPos = default(Vector3?))
	{
		GiveGift(new GiftReward(GiftType.GEMS, gems, label), initialPos);
	}

	public void AddLife(int life, ReasonLabel label)
	{
		GiveGift(new GiftReward(GiftType.LIFE, life, label));
	}

	public void GiveGift(GiftReward mygift, Vector3? initialPos = default (Vector3?), Action onAwarded = null)
	{
		if (GiftUI.HasInstance && Time.timeScale == 1f)
		{
			GiftUI.Instance.GiveGift (mygift, initialPos, onAwarded);
		}
		else
		{
			AwardGiftImmediately (mygift);

			// On the direct path the callback runs right after the award; on the UI path it is
			// passed to GiftUI instead.
			if (onAwarded != null)
				onAwarded();
		}
	}
	
	public void AwardGiftImmediately (GiftReward mygift)
	{
		switch (mygift.type)
		{
	        case GiftType.GEMS:
	            ItemManager.Instance.AddGems(mygift.quantity, mygift.reason);
	            break;

	        case GiftType.LIFE:
	            ItemManager.Instance.AddLife(mygift.quantity);
	            break;

			case GiftType.BOMB:
				// Boost gifts pass false and the reward's reason through to AddBoost for every
				// boost type.
				BoostManager.Instance.AddBoost (BoostType.Bomb, mygift.quantity, false, mygift.reason);
				break;

			case GiftType.COLORFUL:
				BoostManager.Instance.AddBoost (BoostType.Magic, mygift.quantity, false, mygift.reason);
				break;

			case GiftType.ARROW:
				BoostManager.Instance.AddBoost (BoostType.Arrow, mygift.quantity, false, mygift.reason);
				break;

			case GiftType.FIREBALL:
				BoostManager.Instance.AddBoost (BoostType.Fireball, mygift.quantity, false, mygift.reason);
				break;

			case GiftType.SNAKE:
				BoostManager.Instance.AddBoost (BoostType.Snake, mygift.quantity, false, mygift.reason);
				break;

	        default:
	            WelrinorLog.Error("Invalid gift: " + mygift.ToString ());
	            break;
	    }
	}
}
