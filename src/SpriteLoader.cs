using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The sprites that code puts on screen, grouped as the scene sets them; none is loaded by code.
/// </summary>
public class SpriteLoader : WelrinorSingletonSafe<SpriteLoader>
{
	/// <summary>
	/// The art of the map's level buttons in one theme, set up in the scene.
	/// </summary>
	[Serializable]
	public class LevelButtonThemeSet
	{
	}

	[Serializable]
	public class Effects
	{
		/// <summary>
		/// The wall that closes a locked world's gate on the map.
		/// </summary>
		public GameObject gateWall;
	}

	[Serializable]
	public class InAppItems
	{
		public Sprite goldSmall;
		public Sprite goldMedium;
		public Sprite goldLarge;
		public Sprite goldExtraLarge;
		public Sprite goldExtraExtraLarge;
		public Sprite goldIcon;
		public Sprite levelUp;
	}

	[Serializable]
	public class PackSprites
	{
		public Sprite welcome;
		public Sprite premium;
		public Sprite independence;
		public Sprite christmas;
	}

	[Serializable]
	public class Others
	{
		public Sprite bonusLevelCoin;
		public Sprite adminGift;
		public Sprite questStar;
		public Sprite warningIcon;
	}

	[Serializable]
	public class ItemSprites
	{
		public Sprite life;
	}

	/// <summary>
	/// The icons of a quest's rewards, one for each gift type.
	/// </summary>
	[Serializable]
	public class QuestGiftIcons
	{
		public Sprite gems;
		public Sprite life;
		public Sprite bomb;
		public Sprite colorful;
		public Sprite arrow;
		public Sprite fireball;
		public Sprite snake;
	}

	public InAppItems inAppItems;
	public PackSprites packSprites;
	public Others others;
	public ItemSprites itemSprites;
	public QuestGiftIcons questBoostIcon;
	public Sprite iconStarPopUp;

	/// <summary>
	/// In the order of BoostType, RescueBirdTheme, EnemyTheme, CharacterTheme and Animals.
	/// </summary>
	public Sprite[] boostIcons;
	public Sprite[] babyBirdIcons;
	public Sprite[] dragonIcons;
	public Sprite[] characterIcons;
	public Sprite[] animalIcons;
	/// <summary>
	/// The crying face of each character, in the order of CharacterTheme.
	/// </summary>
	public Sprite[] characterCryingIcons;
	public Effects effects;

	public Sprite GetBoostIconSprite(BoostType boost)
	{
		return boostIcons[(int)boost];
	}

	public Sprite GetCharacterIcon(CharacterTheme theme)
	{
		return characterIcons[(int)theme];
	}

	public Sprite GetAnimalIcon(Animals animal)
	{
		return animalIcons[(int)animal];
	}

	public Sprite GetCharacterCryingIcon(CharacterTheme character)
	{
		return characterCryingIcons[(int)character];
	}

	public Sprite GetBabyBirdIcon(RescueBirdTheme bird)
	{
		return babyBirdIcons[(int)bird];
	}

	public Sprite GetDragonIcon(EnemyTheme dragon)
	{
		return dragonIcons[(int)dragon];
	}

	public Sprite GetLevelUpIcon()
	{
		return inAppItems.levelUp;
	}

	/// <summary>
	/// Null for a gift type that has no icon (jackpot, unknown).
	/// </summary>
	public Sprite GetQuestGiftIcon(GiftManager.GiftType type)
	{
		switch (type)
		{
			case GiftManager.GiftType.GEMS:     return questBoostIcon.gems;
			case GiftManager.GiftType.LIFE:     return questBoostIcon.life;
			case GiftManager.GiftType.BOMB:     return questBoostIcon.bomb;
			case GiftManager.GiftType.COLORFUL: return questBoostIcon.colorful;
			case GiftManager.GiftType.ARROW:    return questBoostIcon.arrow;
			case GiftManager.GiftType.FIREBALL: return questBoostIcon.fireball;
			case GiftManager.GiftType.SNAKE:    return questBoostIcon.snake;
		}
		return null;
	}
}
