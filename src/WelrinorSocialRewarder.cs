using System.Collections.Generic;
using Welrinor;

/// <summary>
/// The rewards the player's social side has earned (gems or lives), waiting to be shown and collected.
/// </summary>
public class WelrinorSocialRewarder : WelrinorSingleton<WelrinorSocialRewarder>
{
	public class Reward
	{
		public RewardType type;
		public int quantity;
	}

	/// <summary>
	/// The rewards waiting, oldest first; showing one takes it out.
	/// </summary>
	public readonly List<Reward> rewards = new List<Reward>();

	public void Initialize()
	{
	}

	public bool IsRewardsAvailable()
	{
		return rewards.Count > 0;
	}

	/// <summary>
	/// Joins the gem rewards waiting into one, so that they are shown and collected together.
	/// </summary>
	public void SetCoinReward()
	{
		int gems = GetTotalRewardValue();
		rewards.RemoveAll(r => r.type == RewardType.GOLD);
		if (gems > 0)
			rewards.Add(new Reward { type = RewardType.GOLD, quantity = gems });
	}

	/// <summary>
	/// The gems waiting.
	/// </summary>
	public int GetTotalRewardValue()
	{
		int gems = 0;
		foreach (Reward reward in rewards)
			if (reward.type == RewardType.GOLD)
				gems += reward.quantity;
		return gems;
	}
}
