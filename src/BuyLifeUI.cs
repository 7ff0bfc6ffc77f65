/*
 * Life-refill popup. Show refreshes the contents, can re-pivot the rect and then tweens the popup
 * in. CheckLifeStatus switches between a full-lives layout, with the purchase parts hidden, and a
 * refill layout that shows the gem cost. It also runs again each time ItemManager.LifeChanged
 * fires while the popup is enabled. Every update tick rewrites the time-to-full text. BuyLife
 * spends the cost that CheckLifeStatus computed last; on success it fills lives to the cap and
 * closes after one second, and otherwise it opens the diamond shop.
 */
using rowIds = Google2u.Localization.rowIds;
using Welrinor;
using UnityEngine;

public class BuyLifeUI : WelrinorUpdater
{
	public WelrinorText costText;
	public WelrinorText lifeCount;
	public WelrinorText timerStatement;
	public WelrinorText description;
	public GameObject buyButton;

	[SerializeField] WelrinorText titleText;
	PlaneTweener tweener;
	RectTransform myRect;

	public GameObject heartTimer;
	public GameObject heartNotification;
	public GameObject heartPurchase;

	public RectTransform popupPosition;

	/// <summary>
	/// Set by CheckLifeStatus and spent by BuyLife, so the charge matches the price on screen.
	/// </summary>
	int offeredCost;

	[SerializeField] WelrinorText timerTxt;
	float configAdjustFactor = 1f;

	void Awake()
	{
		myRect = GetComponent<RectTransform>();
		tweener = GetComponent<PlaneTweener>();
		configAdjustFactor = AppConfig.ConfigAdjustFactor;
	}

	#region Initialize

	void OnEnable()
	{
		base.OnEnable();
		// Removing the handler before adding it keeps one subscription if OnEnable runs twice
		// without an OnDisable in between.
		ItemManager.LifeChanged -= CheckLifeStatus;
		ItemManager.LifeChanged += CheckLifeStatus;
	}

	void OnDisable()
	{
		base.OnDisable();
		ItemManager.LifeChanged -= CheckLifeStatus;
	}

	#endregion

	public void Show(WelrinorPivot pivot = WelrinorPivot.None)
	{
		CheckLifeStatus ();
		if (!pivot.IsNone()) {
			myRect.pivot = pivot.ToVector2 ();
		}
		tweener.Show();
	}

	void CheckLifeStatus()
	{
		if (WelrinorSingleton<ItemManager>.Instance.IsLifeFull())
		{
			description.Set(TextStrings.Get(rowIds.ID_LIFE_FULL));
			heartTimer.gameObject.SetActive(false);
			heartNotification.gameObject.SetActive(false);
			heartPurchase.gameObject.SetActive(false);
			// The popup sits at y 430 while the purchase section is hidden and at 665 once it is
			// shown.
			popupPosition.anchoredPosition = new Vector2(0, 430);
			titleText.Set(TextStrings.Get (rowIds.ID_FULL_LIFE));
		}
		else
		{
			titleText.Set(TextStrings.Get (rowIds.ID_REFILL_LIFE));
			if (WelrinorSingleton<ItemManager>.Instance.GetLife() == 0)
			{
				description.Set(TextStrings.Get(rowIds.ID_OUT_OF_LIVES));
			}
			else
			{
				description.Set(TextStrings.Get(rowIds.ID_BUY_FULL_LIFE_TEXT));
			}
			if(costText != null)
			{
				offeredCost = GetCost();
				costText.Set(offeredCost.ToString());
			}
			heartTimer.gameObject.SetActive(true);
			heartNotification.gameObject.SetActive(true);
			heartPurchase.gameObject.SetActive(true);
			popupPosition.anchoredPosition = new Vector2(0, 665);
		}
		// Shown as current over cap, for example "3/5".
		lifeCount.Set(ItemManager.Lifes + "/" + ItemManager.CapOfLife);
	}

	protected override void WelrinorUpdate()
	{
		timerStatement.Set(TextStrings.Get(rowIds.ID_TIME_TO_FULL));
		timerTxt.Set(WelrinorSingleton<ItemManager>.Instance.GetTimeToFullLife().ToWelrinorString());
	}

	public void Close()
	{
		if (this != null)
			if (tweener != null)
				tweener.Close();
	}

	public void BuyLife()
	{
		if (WelrinorSingleton<ItemManager>.Instance.TrySpendGems(offeredCost, ReasonLabel.LifeBuy))
		{
			WelrinorSingleton<GiftManager>.Instance.AddLife(ItemManager.CapOfLife, ReasonLabel.LifeBuy);
			// setUseEstimatedTime makes the one-second delay run on real time, so it still fires
			// while Time.timeScale is 0.
			LeanTween.delayedCall(gameObject, 1, Close).setUseEstimatedTime(true);
		}
		else
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show (PopupCanvas.PopupType.DIAMOND_SHOP, "Life");
		}
	}

	int GetCost()
	{
		// The cast truncates: a factor of 1.25 with a cost of 10 gives 12.5, which becomes 12.
		return (int)(configAdjustFactor * AppConfig.FULL_LIFE_COST);
	}
}
