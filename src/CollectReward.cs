/*
 * Button holding up to one pending gold reward and one pending life (BOOST) reward; showForType
 * selects which one is shown and claimed. Show(reward) stores the reward by type, sets the icon
 * and quantity and activates the button. A click grants the selected reward, clears it and closes
 * with a tween. Both paths notify SocialRewardsUI.RewardStatusChanged.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class CollectReward : WelrinorButtonInteractable
{
	public Image icon;
	public WelrinorText quantity;
	private RewardType showForType;

	private WelrinorSocialRewarder.Reward coinReward;
	private WelrinorSocialRewarder.Reward lifeReward;

	public bool IsRewardPending {
		get {
			if (showForType == RewardType.BOOST)
				return lifeReward != null;
			if (showForType == RewardType.GOLD)
				return coinReward != null;
			// Any type other than BOOST or GOLD counts as having nothing pending.
			return false;
		}
	}

	public void SetRewardType(RewardType rewardType){
		showForType = rewardType;
	}

	public void Show(){
		if(IsRewardPending){
			// Shows the stored reward for the selected type again; does nothing if that reward is
			// null.
			Show(showForType == RewardType.GOLD?coinReward:lifeReward);
		}
	}

	public void Show(WelrinorSocialRewarder.Reward reward)
	{
		// Any type that isn't BOOST is stored as the coin reward.
		if(reward.type == RewardType.BOOST)
			lifeReward = reward ;
		else
			coinReward = reward;

		if (reward.type == RewardType.GOLD)
		{
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldIcon;
		}
		else if (reward.type == RewardType.BOOST)
		{
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.questBoostIcon.life;
		} 
		quantity.Set(reward.quantity.ToString());
		gameObject.SetActive(true);
		SocialRewardsUI.RewardStatusChanged();
	}

	protected override void OnClick()
	{
		base.OnClick();
		if (showForType == RewardType.BOOST)
		{
			if(lifeReward != null){
				WelrinorSingleton<ItemManager>.Instance.AddLife(lifeReward.quantity);
				lifeReward = null;
			}
		}
		else if (showForType == RewardType.GOLD)
		{
			if (coinReward != null)
			{
				WelrinorSingleton<GiftManager>.Instance.AddGems(coinReward.quantity, label: ReasonLabel.SocialReward);
				coinReward = null;
			}
		}

		// Closes even when no reward was pending for the selected type.
		gameObject.GetComponent<TweenMe>().CloseDisable();
		SocialRewardsUI.RewardStatusChanged();
	}

	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}
}
