/*
 * Gates and shows in-app purchase dialogs, and supplies the per-SKU icon, title, description and
 * bonus data they display. BuyItem first runs ShowEnableBilling, which runs ShowEnableInternet, so
 * an offline or unconnected billing client gets a notice dialog and a null result instead of a
 * purchase dialog. For a known product it fills missing text from GetItemTitle and
 * GetItemDescription and picks either the pack layout or the plain buy layout. It calls
 * BillingManager.Purchase only when the dialog closes on the button whose text is the localized
 * price. The GetProbable methods choose a SKU to offer from total spend, unlocks and seasonal pack
 * state.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Welrinor;
using UnityEngine.Events;
using rowIds = Google2u.Localization.rowIds;
using UnityEngine.UI;

public class BuyDialog : WelrinorSingleton<BuyDialog> 
{
    static Dictionary<string, int> baseGems = new Dictionary<string, int>()
    {
        {"GemSmall", 100},
        {"GemMedium", 1000},
        {"GemLarge", 4500},
        {"GemExtraLarge", 9000},
        {"GemExtraExtraLarge", 25000},
    };

    static Dictionary<string, int> originalGems = new Dictionary<string, int>()
    {
        {"GemSmall", 100},
        {"GemMedium", 1100},
        {"GemLarge", 5500},
        {"GemExtraLarge", 11000},
        {"GemExtraExtraLarge", 30000},
        {"LevelUp1", 6000},
    };

    static Dictionary<string, int> newGems = new Dictionary<string, int>()
    {
        {"GemSmall", 150},
        {"GemMedium", 1800},
        {"GemLarge", 7500},
        {"GemExtraLarge", 15000},
        {"GemExtraExtraLarge", 40000},
    };

    /// <summary>
    /// Returns true after showing the offline notice, so callers read true as "a dialog is up, stop
    /// here"; false means reachable and nothing was shown.
    /// </summary>
    public bool ShowEnableInternet()
    {
        if (WelrinorSingleton<WelrinorReachability>.Instance.IsOffline)
        {
            WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(TextStrings.Get(rowIds.ID_NO_INTERNET), "Witch Pop", null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true whenever the billing client is not connected, after showing either the offline
    /// notice or the enable-billing dialog; it returns false only when connected. When offline,
    /// stopTime has no effect because that early return comes before StopTime.
    /// </summary>
    public bool ShowEnableBilling(bool stopTime = false)
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            if (ShowEnableInternet())
            {
                return true;
            }

            if (stopTime)
            {
                WelrinorSingleton<TimeScalor>.Instance.StopTime();
            }

            var title =TextStrings.Get(rowIds.ID_ENABLE_IAP);
            var message =TextStrings.Get(rowIds.ID_ENABLE_BILLING);

            // Closing this dialog with any button restarts time if it was stopped here, and
            // re-runs BillingManager.Initialize so the client can connect for a later attempt.
            WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(title, message, null).Closed += (buttonText) =>
            {
                if (stopTime)
                {
                    WelrinorSingleton<TimeScalor>.Instance.StartTime();
                }

                WelrinorSingleton<BillingManager>.Instance.Initialize();
            };

            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null when billing is unavailable or the SKU has no product. Time is stopped only
    /// after those checks, so a null return leaves time running, except through the enable-billing
    /// dialog.
    /// </summary>
    public IWelrinorDialog BuyItem(string itemSku, string title = null, string message = null, bool stopTime = true, string source = "", WelrinorPivot pivot = WelrinorPivot.None, bool isLevelUp = false)
    {
        if (ShowEnableBilling(stopTime))
        {
            return null;
        }

        var item = UM_InAppPurchaseManager.GetProductById(itemSku);

        if (item == null)
        {
            WelrinorLog.Error(gameObject.name + " : Invalid sku:" + itemSku);
            return null;
        }

        // Empty text is treated like null and falls back to the per-SKU lookup; an unknown SKU
        // then gets an empty string and a logged error.
        if (string.IsNullOrEmpty(title))
        {
            title = GetItemTitle(itemSku);
        }

        if (string.IsNullOrEmpty(message))
        {
             message = GetItemDescription (itemSku);
        }

        // The localized price is both the buy button's label and the key the Closed callback
        // compares against to recognise a buy press.
        var buyText = item.LocalizedPrice;

        if (stopTime)
        {
            WelrinorSingleton<TimeScalor>.Instance.StopTime();
        }

        IWelrinorDialog dialog = null;
        // These four pack SKUs are the ones GetTheme maps; every other SKU, gems and level-ups
        // included, uses the plain buy layout.
        if (itemSku == "WelcomePack" || itemSku == "PremiumPack" || itemSku == "IndependencePack" || itemSku == "ChristmasPack")
        {
            dialog = WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowBuyPack (
                GetTheme (itemSku),
                GetItemIcon (itemSku),
                message,
                WelrinorSingleton<BillingManager>.Instance.GetRewardNumber (itemSku, false),
                title,
                buyText,
                pivot);
        }
        else
        {

            // Bonus highlighting needs a non-level-up SKU with a positive GetBonusCoin, which
            // limits it to gem SKUs, since GetBonusCoin returns 0 for all others.
            var isBonusGold = itemSku != "LevelUp1" && itemSku != "LevelUp2" && itemSku != "LevelUp5" && GetBonusCoin (itemSku) > 0;
            var isLevelPack = itemSku == "LevelUp1" || itemSku == "LevelUp2" || itemSku == "LevelUp5";

            // When isLevelUp is set, null replaces the "free treasure" argument.
            dialog = WelrinorSingletonSafe<WelrinorDialog>.Instance.ShowBuy (
                GetItemIcon (itemSku),
                title,
                message,
                buyText,
                WelrinorSingleton<BillingManager>.Instance.GetRewardNumber (itemSku, false),
                GetBonusCoin (itemSku).ToString (),
                isBonusGold,
                pivot,
                isLevelUp ? null : "free treasure",
                isLevelPack);
        }

        // Any other button, or an empty or null button text, closes the dialog without buying.
        // Time is restarted either way when this call stopped it.
        dialog.SubscribeClosed((buttonText) =>
        {
            if (!string.IsNullOrEmpty(buttonText) && buttonText.Equals(buyText))
            {
                WelrinorSingleton<BillingManager>.Instance.Purchase(item.id, "BuyDialog." + source);
            }

            if (stopTime)
            {
                WelrinorSingleton<TimeScalor>.Instance.StartTime();
            }
        });

        return dialog;
    }

    /// <summary>
    /// Any SKU outside the four packs falls back to WELCOME.
    /// </summary>
    SeasonalPackManager.PackType GetTheme(string itemSku)
    {
        if (itemSku == "PremiumPack") 
            return SeasonalPackManager.PackType.PREMIUM;
        else if (itemSku == "WelcomePack") 
            return SeasonalPackManager.PackType.WELCOME;
        else if (itemSku == "IndependencePack") 
            return SeasonalPackManager.PackType.INDEPENDENCE;
        else if (itemSku == "ChristmasPack") 
            return SeasonalPackManager.PackType.CHRISTMAS;
        else 
            return SeasonalPackManager.PackType.WELCOME;
    }

    /// <summary>
    /// Tiers by total in-app spend from LocalAnalytics: up to 5 gives LevelUp1, up to 25 gives
    /// LevelUp2, and anything higher gives LevelUp5. For example, a spend of 10 fails the first
    /// test and passes the second, returning LevelUp2.
    /// </summary>
    public string GetProbableLevelUpSku()
    {
        string sku = "LevelUp1";

        if (WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() <= 5)
        {
            sku = "LevelUp1";
        }
        else if (WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() <= 25)
        {
            sku = "LevelUp2";
        }
        else
        {
            sku = "LevelUp5";
        }

        return sku;
    }

    /// <summary>
    /// A spend of 20 or more picks one of the two largest gem packs on a coin flip, 6 up to below
    /// 20 picks GemLarge or GemExtraLarge, and anything lower always returns GemMedium. For
    /// example, a spend of 12 returns GemLarge or GemExtraLarge.
    /// </summary>
    public string GetProbableGoldSku()
    {
        if (WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() >= 20)
        {
            return WelrinorRandom.getRandomBool() ? "GemExtraExtraLarge" : "GemExtraLarge";
        }
        else if (WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() >= 6)
        {
            return WelrinorRandom.getRandomBool() ? "GemLarge" : "GemExtraLarge";
        }
        else
        {
            return "GemMedium";
        }
    }

    /// <summary>
    /// Pack SKUs enter the list only once both Bomb and Magic are unlocked: WelcomePack until it is
    /// bought, then PremiumPack, plus the Christmas or Independence pack while that season is
    /// active and the pack is unbought. AddN receives a count of 5 or 10 while each gem SKU is
    /// added once, and pickRandom then draws from the combined list.
    /// </summary>
    public string GetProbableProductSku()
    {
        var skus = new List<string>();

        if (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Bomb) &&
            WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Magic))
        {
            if (!WelrinorSingleton<SeasonalPackManager>.Instance.IsPackPurchased(SeasonalPackManager.PackType.WELCOME))
            {
                skus.AddN("WelcomePack", 5);
            }
            else
            {
                skus.AddN("PremiumPack", 5);
            }

            if (WelrinorSingleton<SeasonalPackManager>.HasInstance && WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas)
            {
                if (!WelrinorSingleton<SeasonalPackManager>.Instance.IsPackPurchased(SeasonalPackManager.PackType.CHRISTMAS))
                {
                    skus.AddN("ChristmasPack", 10);
                }
            }

            if (WelrinorSingleton<SeasonalPackManager>.HasInstance && WelrinorSingleton<SeasonalPackManager>.Instance.IsIndependence)
            {
                if (!WelrinorSingleton<SeasonalPackManager>.Instance.IsPackPurchased(SeasonalPackManager.PackType.INDEPENDENCE))
                {
                    skus.AddN("IndependencePack", 10);
                }
            }
        }

        // These three gem SKUs are added on every call, so the list is never empty, even with
        // nothing unlocked.
        skus.Add("GemExtraExtraLarge");
        skus.Add("GemExtraLarge");
        skus.Add("GemLarge");

        return skus.pickRandom();
    }

    /// <summary>
    /// All three level-up SKUs share one icon. An unknown SKU logs an error and returns null, which
    /// InAppItem assigns straight to its Image.
    /// </summary>
    public Sprite GetItemIcon(string sku)
    {
        switch (sku)
        {
            case "GemSmall": return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldSmall;
            case "GemMedium": return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldMedium;
            case "GemLarge": return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldLarge;
            case "GemExtraLarge": return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldExtraLarge;
            case "GemExtraExtraLarge": return WelrinorSingletonSafe<SpriteLoader>.Instance.inAppItems.goldExtraExtraLarge;
            case "LevelUp1":
            case "LevelUp2":
            case "LevelUp5":
                return WelrinorSingletonSafe<SpriteLoader>.Instance.GetLevelUpIcon();
            case "WelcomePack": return WelrinorSingletonSafe<SpriteLoader>.Instance.packSprites.welcome;
            case "PremiumPack": return WelrinorSingletonSafe<SpriteLoader>.Instance.packSprites.premium;
            case "IndependencePack": return WelrinorSingletonSafe<SpriteLoader>.Instance.packSprites.independence;
            case "ChristmasPack": return WelrinorSingletonSafe<SpriteLoader>.Instance.packSprites.christmas;
        }

        WelrinorLog.Error(sku + " has no Icon in Buydialog.GetItemIcon");
        return null;
    }

    /// <summary>
    /// Every gem size shares the same title string; an unknown SKU logs an error and returns an
    /// empty string.
    /// </summary>
    public string GetItemTitle(string sku)
    {
        switch (sku)
        {
            case "GemSmall":
            case "GemMedium":
            case "GemLarge":
            case "GemExtraExtraLarge":
            case "GemExtraLarge":
                return TextStrings.Get(rowIds.ID_GOLD);

            case "WelcomePack": return TextStrings.Get(rowIds.ID_WELCOME_PACK);
            case "PremiumPack": return TextStrings.Get(rowIds.ID_PREMIUM_PACK);
            case "IndependencePack": return TextStrings.Get(rowIds.ID_INDEPENDENCE_PACK);
            case "ChristmasPack": return TextStrings.Get(rowIds.ID_CHRISTMAS_PACK);
            case "LevelUp1" :
            case "LevelUp2" :
            case "LevelUp5" :
                return TextStrings.Get (rowIds.ID_LEVEL_UP); 
        }

        WelrinorLog.Error(sku + " has no title in Buydialog.GetItemTitle");
        return string.Empty;
    }

    public string GetItemDescription(string sku)
    {
        switch (sku)
        {
            case "GemSmall":
            case "GemMedium":
            case "GemLarge":
            case "GemExtraLarge":
            case "GemExtraExtraLarge":
                    // The gem count formatted into the text is BillingManager's base amount for
                    // the SKU, so it leaves out any bonus counted by GetBonusCoin.
                    var baseGem = WelrinorSingleton<BillingManager>.Instance.GetBaseGems(sku);
                    return TextStrings.GetFmt(rowIds.ID_GET_GOLD, baseGem);

            case "WelcomePack": 
                return TextStrings.Get(rowIds.ID_WELCOME_PACK_DESC);

            case "PremiumPack": 
                return TextStrings.Get(rowIds.ID_PREMIUM_PACK_DESC);

            case "IndependencePack": 
                return TextStrings.Get(rowIds.ID_INDEPENDENCE_PACK_DESC);
            
            case "ChristmasPack": 
                return TextStrings.Get(rowIds.ID_CHRISTMAS_PACK_DESC);

            case "LevelUp1":
            case "LevelUp2":
            case "LevelUp5":
                return TextStrings.Get(rowIds.ID_LEVEL_UP_DESCRIPTION);
        }
        
        WelrinorLog.Error(sku + " has no description in Buydialog.GetItemDescription");
        return string.Empty;
    }

    /// <summary>
    /// The bonus is the gold in the current reward minus the base gems, for gem SKUs only. For
    /// example, if GetRewardNumber reported 1100 gold and GetBaseGems 1000, the bonus is 100. Every
    /// other SKU returns 0, and a reward below the base gives a negative value.
    /// </summary>
    public int GetBonusCoin(string sku)
    {
        var bonusCoin = 0;

        var rewards = WelrinorSingleton<BillingManager>.Instance.GetRewardNumber(sku);

        switch(sku)
        {
            case "GemSmall":
            case "GemMedium":
            case "GemLarge":
            case "GemExtraLarge":
            case "GemExtraExtraLarge":
                var baseGem = WelrinorSingleton<BillingManager>.Instance.GetBaseGems(sku);
                bonusCoin = rewards.Gold - baseGem;
                break;
        }

        return bonusCoin;
    }
}
