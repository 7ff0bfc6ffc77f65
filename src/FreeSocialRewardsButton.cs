/*
 * Shows the button content only when a social reward is available and worth claiming.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using TMPro;

public class FreeSocialRewardsButton : MonoBehaviour
{
    public GameObject content;
    public RewardType reward;

    [SerializeField]
    TextMeshProUGUI rewardText;

    void Start()
    {
        // OnEnable does nothing until Start has run, so the first check happens in Start and each
        // later enable rechecks.
        isStarted = true;
        OnEnable();
    }

    bool isStarted = false;

    void OnEnable()
    {
        if (!isStarted)
        {
            return;
        }
        CheckRewardsAvailable();
        if (reward == RewardType.BOOST)
        {
            ItemManager.LifeChanged -= CheckRewardsAvailable;
            ItemManager.LifeChanged += CheckRewardsAvailable;
        }
    }

    void OnDisable()
    {
        if (reward == RewardType.BOOST)
        {
            ItemManager.LifeChanged -= CheckRewardsAvailable;
        }
    }

    public void ButtonClicked()
    {
        WelrinorSingletonSafe<SocialRewardsUI>.Instance.Show(reward);
    }

    public void CheckRewardsAvailable()
    {
        content.SetActive(WelrinorSocialRewarder.Instance.IsRewardsAvailable());
        // For gold, the coin reward is set up before its total is read, and a zero total hides the
        // button.
        if (reward == RewardType.GOLD && WelrinorSocialRewarder.Instance.IsRewardsAvailable())
        {
            WelrinorSocialRewarder.Instance.SetCoinReward();
            int value = WelrinorSocialRewarder.Instance.GetTotalRewardValue();
            if (value == 0)
            {
                content.SetActive(false);
            }
        }
        else if (reward == RewardType.BOOST)
        {
            // For boosts, full lives hide the button; LifeChanged reruns this check while the
            // button is enabled.
            if (ItemManager.Instance.IsLifeFull())
            {
                content.SetActive(false);
            }
        }
    }
}
