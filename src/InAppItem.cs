/*
 * Drives one shop button for the product in productId. Refresh fills the icon, price and gold
 * count, then after one second ShowIAPSale sets the discount hanger and animates the count while
 * an IAP sale is active. Refresh runs on enable, on SetBillingId and on each billing connection,
 * so the localized price replaces the generic label once available. A click buys through
 * BillingManager unless ShowEnableBilling had to show a dialog.
 */
using UnityEngine;
using TMPro;
using Welrinor;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class InAppItem : WelrinorButtonInteractable 
{
	public string productId;
	public TextMeshProUGUI price;
	public TextMeshProUGUI count;
	public TextMeshProUGUI preSaleCount;
	public Image icon;
	public SaleItem hangerDiscount;

	protected override void Awake () 
	{
		base.Awake ();

        time = 7;
	}
		
	public void SetBillingId(string id)
	{
		productId = id;
		Refresh();
	}

	void OnEnable()
	{
		base.OnEnable();

		// Removing the handler before adding it keeps a single subscription across repeated
		// enables; OnDisable removes it so disabled items stop refreshing.
		UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;
		UM_InAppPurchaseManager.Client.OnServiceConnected += BillingInited;

		Refresh();
        hangerDiscount.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		base.OnDisable();

		UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;
	}

	void BillingInited(UM_BillingConnectionResult res)
	{
		Refresh();
	}

	protected override void OnClick()
	{
        base.OnClick();

        WelrinorLog.Info("Buying item: " + productId);

		if (!WelrinorSingleton<BuyDialog>.Instance.ShowEnableBilling())
		{
			// The purchase source defaults to "Shop" unless ShopUI has a non-empty ShopSource.
			var source = "Shop";

			if (!string.IsNullOrEmpty (WelrinorSingletonSafe<ShopUI>.Instance.ShopSource)) 
			{
				source = WelrinorSingletonSafe<ShopUI>.Instance.ShopSource;
			}
				
			WelrinorSingleton<BillingManager>.Instance.Purchase(productId, source);				
		}
	}

	void Refresh()
	{
        preSaleCount.transform.parent.gameObject.SetActive(false);

        // The generic buy label stays unless billing is connected and the product has a non-empty
        // localized price.
        price.text = TextStrings.Get(Google2u.Localization.rowIds.ID_BUY);

		icon.sprite = WelrinorSingleton<BuyDialog>.Instance.GetItemIcon(productId);

		if (UM_InAppPurchaseManager.Client.IsConnected)
		{
			var prod = UM_InAppPurchaseManager.GetProductById(productId); 

			if ( prod != null && !string.IsNullOrEmpty(prod.LocalizedPrice))
			{
				price.text = prod.LocalizedPrice; 
			}
				
		}

	    if (WelrinorSingleton<BillingManager>.HasInstance && count != null)
	    {
            // The count shows the original, pre-sale gold; ShowIAPSale later tweens it up to the
            // sale amount.
            count.text = WelrinorSingleton<BillingManager>.Instance.GetOrigRewardNumber(productId).Gold.ToString();
	    }

        // Runs on estimated real time, so the delay still elapses while scaled time is stopped;
        // each Refresh schedules another call.
        LeanTween.delayedCall(gameObject, 1, ShowIAPSale).setUseEstimatedTime(true);
	}

    void ActivateHangers()
    {
        if (hangerDiscount != null)
            hangerDiscount.SetSale(WelrinorSingleton<BillingManager>.Instance.GetDiscountPercentage(productId, true));
    }

    public void ShowIAPSale()
    {
        if (WelrinorSingleton<SaleManager>.Instance.GetIAPSale() > 0)
        {
            if (hangerDiscount != null)
                hangerDiscount.SetSale(WelrinorSingleton<BillingManager>.Instance.GetDiscountPercentage(productId));

            var saleNum = WelrinorSingleton<BillingManager>.Instance.GetRewardNumber(productId);
            var preSaleNum = WelrinorSingleton<BillingManager>.Instance.GetOrigRewardNumber(productId);

            preSaleCount.text = preSaleNum.Gold.ToString();
            preSaleCount.transform.parent.gameObject.SetActive(true);

            // The duration is the extra gold divided by 100, clamped to 1.5–4 seconds. For
            // example, 1000 to 1300 gives 3 s, an extra 50 gives 1.5 s, and an extra 1000 gives 4
            // s.
            var timeToAddCoin = Mathf.Min(4, Mathf.Max(1.5f, (saleNum.Gold - preSaleNum.Gold) / 100f));

            LeanTween.value(gameObject, (val) => 
            {
                count.text = ((int)val).ToString();
            }, 
                preSaleNum.Gold, 
                saleNum.Gold, 
                timeToAddCoin
            ).setUseEstimatedTime(true);
        }
    }
}
