using UnityEngine;
using Welrinor;

/// <summary>
/// The panel where the player collects a social reward through its CollectReward.
/// </summary>
public class SocialRewardsUI : WelrinorSingletonSafe<SocialRewardsUI>
{
	public CollectReward collectReward;

	/// <summary>
	/// Shows the waiting reward of that type, taking it from the rewarder, or the one shown before and not collected.
	/// </summary>
	public void Show(RewardType type)
	{
		collectReward.SetRewardType(type);
		var rewards = WelrinorSingleton<WelrinorSocialRewarder>.Instance.rewards;
		WelrinorSocialRewarder.Reward reward = rewards.Find(r => r.type == type);
		if (reward != null)
		{
			rewards.Remove(reward);
			collectReward.Show(reward);
		}
		else
		{
			collectReward.Show();
		}
	}

	/// <summary>
	/// A reward was shown or collected: the free reward buttons check again whether to show.
	/// </summary>
	public static void RewardStatusChanged()
	{
		foreach (FreeSocialRewardsButton button in FindObjectsOfType<FreeSocialRewardsButton>())
			button.CheckRewardsAvailable();
	}
}
