/*
 * Builds test components the way a scene would and checks the shop: gift icons and random gifts,
 * gift awarding, the buy dialog, likely product choices, buying lives, shop buttons and in-app
 * items. Parts.Build creates a component on an inactive object, and Wire and Part give every empty
 * serialized object field a child named after the field. Parts.Read finds text by that same field
 * name. Store fakes the in-app client with prices taken from the sku length, and Effect assembles
 * a single-entry GiftEffect through reflection. The ShopTests tests use these helpers with the
 * shared singletons, PlayerPrefs and the simulated player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using rowIds = Google2u.Localization.rowIds;
using GiftType = GiftManager.GiftType;

/// <summary>
/// Test data: what a scene holds for a component, wired as the inspector does.
/// </summary>
static class Parts
{
	/// <summary>
	/// Makes the component on an inactive object, wires it, lets set finish the wiring, then wakes it.
	/// </summary>
	public static T Build<T>(Action<T> set = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		// Unity defers Awake and OnEnable of a component added to an inactive object. The
		// component therefore first runs with every field wired and the set callback already
		// applied, and the callback can use children that Wire created.
		go.SetActive(false);
		T component = go.AddComponent<T>();
		Wire(component, 0);
		set?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>
	/// Each unset serialized field of an object type gets a child, named after the field, holding that component.
	/// </summary>
	static void Wire(Component component, int depth)
	{
		// The walk covers each class from the concrete type up to, but not including,
		// MonoBehaviour, because DeclaredOnly returns only the fields of one class per step.
		for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool objectType = field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType);
				// Only GameObject or Component fields that are public or marked SerializeField are
				// filled. The cast to UnityEngine.Object makes destroyed objects count as empty
				// too, and fields that already hold an object are left unchanged.
				if (objectType && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && (UnityEngine.Object)field.GetValue(component) == null)
					field.SetValue(component, Part(field.FieldType, field.Name, component.transform, depth));
			}
	}

	public static UnityEngine.Object Part(Type type, string name, Transform parent, int depth = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		// A GameObject field gets the bare child, and a Transform field gets its transform, which
		// already exists and cannot be added again.
		if (type == typeof(GameObject))
			return go;
		if (type == typeof(Transform))
			return go.transform;
		// A WelrinorText part gets its TextMeshProUGUI before it is created, so its textPro can be
		// set and Parts.Read can find the text on the child.
		TextMeshProUGUI text = typeof(WelrinorText).IsAssignableFrom(type) ? go.AddComponent<TextMeshProUGUI>() : null;
		Component part = go.AddComponent(type);
		// Text parts are not wired further. Other components from the game's assembly are wired in
		// turn: Build wires the root at depth 0 and its parts at depths 1 and 2. Components
		// created at depth 2 are left unwired, which ends the recursion.
		if (text != null)
			((WelrinorText)part).textPro = text;
		else if (depth < 2 && type.Assembly == typeof(WelrinorText).Assembly)
			Wire(part, depth + 1);
		return part;
	}

	public static Button Labelled(string name, Transform parent)
	{
		var button = (Button)Part(typeof(Button), name, parent);
		Part(typeof(TextMeshProUGUI), "Label", button.transform);
		return button;
	}

	/// <summary>
	/// The text of the part wired for that field.
	/// </summary>
	public static string Read(Component component, string field)
	{
		// Find only searches direct children, so this works for fields wired on this component,
		// not for deeper parts.
		return component.transform.Find(field).GetComponent<TextMeshProUGUI>().text;
	}

	public static WelrinorDialog Dialog()
	{
		return Build<WelrinorDialog>(d =>
		{
			d.buttons = new[] { Labelled("Button0", d.transform), Labelled("Button1", d.transform) };
			// The four pack count texts are placed under the wired packPanel, which exists because
			// Wire ran before this callback.
			d.packCounts = Enumerable.Range(0, 4).Select(i => (WelrinorText)Part(typeof(WelrinorText), "Count" + i, d.packPanel.transform)).ToArray();
		});
	}

	public static PopupCanvas Popups()
	{
		return Build<PopupCanvas>(c => c.popups = Enumerable.Range(0, 3).Select(i =>
		{
			var popup = (TweenMe)Part(typeof(TweenMe), "Popup" + i, c.transform);
			// Each popup starts hidden so the tests can see a button open it.
			popup.gameObject.SetActive(false);
			return popup;
		}).ToArray());
	}

	/// <summary>
	/// The store sells the products (each priced "$" and its id's length) and answers when available; billing connects.
	/// </summary>
	public static UM_InAppClient Store(bool available, params string[] skus)
	{
		UM_InAppClient client = UM_InAppPurchaseManager.Client;
		client.StoreAvailable = available;
		foreach (string sku in skus)
			client.Products.Add(new UM_InAppProduct { id = sku, LocalizedPrice = "$" + sku.Length + ".99" });
		// Billing is initialised after the products are added, so it starts with this product
		// list.
		WelrinorSingleton<BillingManager>.Instance.Initialize();
		return client;
	}

	public static Sprite[] Sprites(int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
	}

	/// <summary>
	/// A gift effect with one entry, for the type: its icons grow to 1 to 2 times, leave 0.1 s apart and a copy of spawn
	/// is made where they land.
	/// </summary>
	public static GiftEffect Effect(GiftType type, GameObject spawn)
	{
		var go = new GameObject("GiftEffect", typeof(Image), typeof(MoveMe));
		GiftEffect effect = go.AddComponent<GiftEffect>();
		// The entry type is a nested non-public type, so it and the one-element array are created
		// and filled through reflection.
		Type dataType = typeof(GiftEffect).GetNestedType("GiftEffectData", BindingFlags.NonPublic);
		object data = Activator.CreateInstance(dataType);
		Languages.SetField(data, "giftType", type);
		Languages.SetField(data, "size", new Vector2(1f, 2f));
		Languages.SetField(data, "delayTime", 0.1f);
		Languages.SetField(data, "toSpawn", spawn);
		Array entries = Array.CreateInstance(dataType, 1);
		entries.SetValue(data, 0);
		Languages.SetField(effect, "giftEffectsData", entries);
		Languages.SetField(effect, "moveMe", go.GetComponent<MoveMe>());
		Languages.SetField(effect, "image", go.GetComponent<Image>());
		return effect;
	}
}

public class ShopTests : GameTest
{
	/// <summary>
	/// PlayerPrefs key for the dollars spent on purchases, which the probable-sku test sets to move
	/// between price tiers.
	/// </summary>
	const string DOLLARS = "LocalAnalytics.DollarsInAppPurchase";

	[Fact]
	public void GiftsHaveIconsAndRandomGiftsFollowUnlocksAndLives()
	{
		SpriteLoader sprites = SpriteLoader.Instance;
		sprites.boostIcons = Parts.Sprites(10);
		sprites.others.bonusLevelCoin = new Sprite();
		sprites.others.adminGift = new Sprite();
		sprites.itemSprites.life = new Sprite();
		GiftManager gifts = GiftManager.Instance;

		Assert.Same(sprites.boostIcons[(int)BoostType.Magic], gifts.GetGiftIcon(GiftType.COLORFUL));
		Assert.Same(sprites.boostIcons[(int)BoostType.Snake], gifts.GetGiftIcon(GiftType.SNAKE));
		Assert.Same(sprites.others.bonusLevelCoin, gifts.GetGiftIcon(GiftType.GEMS));
		Assert.Same(sprites.itemSprites.life, gifts.GetGiftIcon(GiftType.LIFE));
		// JACKPOT has no icon of its own: it logs an error and falls back to the admin gift
		// sprite.
		Assert.Same(sprites.others.adminGift, gifts.GetGiftIcon(GiftType.JACKPOT));
		Assert.Contains("Error: GiftManager.GetGiftIcon: Unknown gift Icon : JACKPOT", logs);

		// With full lives the non-coin pick is GEMS. After one lost life it is LIFE, and after
		// unlocking level 7 it is BOMB.
		Func<GiftType> pick = () => gifts.GetRandomGift(includeCoins: false).type;
		Assert.Equal(GiftType.GEMS, pick());
		ItemManager.Instance.AddLife(-1);
		Assert.Equal(GiftType.LIFE, pick());
		ItemManager.Instance.AddLife(1);
		LevelPlayerPrefs.SetUnlock(7);
		UnlockManager.Instance.Initialize();
		Assert.Equal(GiftType.BOMB, pick());
		Assert.Equal(1, gifts.GetRandomGift().quantity);
		// Two hundred draws with these flags are enough for the test to expect at least one
		// JACKPOT.
		Assert.Contains(GiftType.JACKPOT, Enumerable.Range(0, 200).Select(i => gifts.GetRandomGift(true, false, false).type));
	}

	[Fact]
	public void GiftsAwardAtOnceOrAsTheGiftUIIconsLand()
	{
		var events = new List<string>();
		Action gems = () => events.Add("gems"), lives = () => events.Add("life");
		Action<BoostType> boosts = b => events.Add(b.ToString());
		ItemManager.GemsChanged += gems;
		ItemManager.LifeChanged += lives;
		BoostManager.BoostChanged += boosts;
		try
		{
			GiftManager gifts = GiftManager.Instance;
			bool awarded = false;
			gifts.AddGems(15, ReasonLabel.Unknown);
			ItemManager.Instance.AddLife(-2);
			gifts.AddLife(1, ReasonLabel.Unknown);
			gifts.GiveGifts(new List<GiftManager.GiftReward> { new GiftManager.GiftReward(GiftType.ARROW, 2, ReasonLabel.Unknown), new GiftManager.GiftReward(GiftType.SNAKE) });
			gifts.GiveGift(new GiftManager.GiftReward(GiftType.FIREBALL), onAwarded: () => awarded = true);

			Assert.Equal(15, ItemManager.Gems);
			Assert.Equal(3, ItemManager.Lifes);
			Assert.Equal(2, BoostManager.Instance.GetBoostCount(BoostType.Arrow));
			Assert.Equal(1, BoostManager.Instance.GetBoostCount(BoostType.Fireball));
			Assert.True(awarded);
			// Lives go 4, then 2, then 3, so "life" appears twice. Boost events follow the order
			// in which the gifts were given.
			Assert.Equal(new[] { "gems", "life", "life", "Arrow", "Snake", "Fireball" }, events);

			gifts.GiveGift(new GiftManager.GiftReward(GiftType.JACKPOT));
			Assert.Contains("Error: Invalid gift: [JACKPOT:1:Unknown]", logs);
			// The invalid gift is logged and raises no further change events.
			Assert.Equal(6, events.Count);

			GiftUI ui = Make<GiftUI>();
			ui.giftEffect = Parts.Effect(GiftType.GEMS, null);
			ui.destination = new GameObject("GemCounter").transform;
			// Giving gems from a screen position sends them through the gift UI. The total stays
			// 15 until the icons reach the counter, then becomes 20 within 3 s.
			gifts.AddGems(5, ReasonLabel.Unknown, new Vector3(10f, 10f, 0f));
			Assert.Equal(15, ItemManager.Gems);
			Assert.True(Player.RunUntil(() => ItemManager.Gems == 20, 3f));

			// With time stopped the gems are added at once instead of waiting for icons to land.
			Time.timeScale = 0f;
			gifts.AddGems(5, ReasonLabel.Unknown);
			Assert.Equal(25, ItemManager.Gems);
		}
		finally
		{
			ItemManager.GemsChanged -= gems;
			ItemManager.LifeChanged -= lives;
			BoostManager.BoostChanged -= boosts;
		}
	}

	[Fact]
	public void BuyItemOffersTheProductStopsTimeAndOnlyTheBuyButtonPurchases()
	{
		WelrinorDialog dialog = Parts.Dialog();
		var christmasOnly = (PackThemeUIController)Parts.Part(typeof(PackThemeUIController), "Christmas", dialog.packPanel.transform);
		christmasOnly.setActive = true;
		christmasOnly.packType = SeasonalPackManager.PackType.CHRISTMAS;
		BuyDialog buy = BuyDialog.Instance;

		Application.internetReachability = NetworkReachability.NotReachable;
		// With no internet BuyItem returns null and the dialog shows the no-internet message.
		Assert.Null(buy.BuyItem("GemMedium"));
		Assert.Equal(TextStrings.Get(rowIds.ID_NO_INTERNET), dialog.messageText.Get());

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UM_InAppClient store = Parts.Store(false, "GemMedium", "WelcomePack", "ChristmasPack");
		Assert.Null(buy.BuyItem("GemMedium"));
		// The unavailable store leaves the dialog open with time stopped. Its first button
		// retries, and once the store is available this connects it and resumes time.
		Assert.Equal(0f, Time.timeScale);
		store.StoreAvailable = true;
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(store.IsConnected);

		ConfigDownloader.Instance.config = new ConfigDownloader.Config { setting = new ConfigDownloader.Setting { IAPSale = 20 } };
		Assert.NotNull(buy.BuyItem("GemMedium", source: "Test"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Get 250 gems", dialog.messageText.Get());
		Assert.Equal("250", dialog.rewardText.Get());
		// A 20% sale on the 250 gems of GemMedium gives a bonus of 50, and the bonus badge is
		// shown.
		Assert.Equal("50", dialog.bonusText.Get());
		Assert.True(dialog.bonusBadge.activeSelf);
		Assert.Equal("$9.99", Parts.Read(dialog.buttons[0], "Label"));
		dialog.closeButton.onClick.Invoke();
		// Closing the dialog requests nothing and restores time.
		Assert.Empty(store.Requested);
		Assert.Equal(1f, Time.timeScale);

		buy.BuyItem("GemMedium");
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal(new[] { "GemMedium" }, store.Requested);
		// The purchase is only requested here; no gems are granted at this point in the test.
		Assert.Equal(0, ItemManager.Gems);

		buy.BuyItem("WelcomePack", stopTime: false);
		Assert.True(dialog.packPanel.activeSelf);
		// Pack counts come from the WelcomePack contents. The Christmas-only theme stays hidden
		// for a welcome pack and appears for ChristmasPack.
		Assert.Equal(new[] { "2", "5", "5", "5" }, dialog.packCounts.Select(c => c.Get()));
		Assert.False(christmasOnly.gameObject.activeSelf);
		buy.BuyItem("ChristmasPack", stopTime: false);
		Assert.True(christmasOnly.gameObject.activeSelf);

		Assert.Null(buy.BuyItem("GemHuge"));
		Assert.Contains("Error: BuyDialog : Invalid sku:GemHuge", logs);
		// An unknown sku is logged, returns null and leaves time running.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ProbableSkusFollowTheDollarsSpentAndTheUnlockedPacks()
	{
		BuyDialog buy = BuyDialog.Instance;
		Func<IEnumerable<string>> products = () => Enumerable.Range(0, 100).Select(i => buy.GetProbableProductSku()).Distinct();
		Assert.Equal("LevelUp1", buy.GetProbableLevelUpSku());
		Assert.Equal("GemMedium", buy.GetProbableGoldSku());
		// One hundred draws are reduced to distinct values and ordered by length, 18, 13 and 8
		// letters, to give a fixed order for the comparison.
		Assert.Equal(new[] { "GemExtraExtraLarge", "GemExtraLarge", "GemLarge" }, products().OrderByDescending(s => s.Length));

		PlayerPrefs.SetInt(DOLLARS, 10);
		// Spending 10 moves the level-up sku to LevelUp2, and spending 30 moves it to LevelUp5.
		// The gold sku moves to larger gem packs with each step.
		Assert.Equal("LevelUp2", buy.GetProbableLevelUpSku());
		Assert.Contains(buy.GetProbableGoldSku(), new[] { "GemLarge", "GemExtraLarge" });
		PlayerPrefs.SetInt(DOLLARS, 30);
		Assert.Equal("LevelUp5", buy.GetProbableLevelUpSku());
		Assert.Contains(buy.GetProbableGoldSku(), new[] { "GemExtraExtraLarge", "GemExtraLarge" });

		LevelPlayerPrefs.SetUnlock(8);
		UnlockManager.Instance.Initialize();
		Assert.Contains("WelcomePack", products());
		// Marking the welcome pack as bought swaps it for the premium pack among the likely
		// products.
		PlayerPrefs.SetInt("PackPurchased_WELCOME", 1);
		Assert.Contains("PremiumPack", products());
		Assert.DoesNotContain("WelcomePack", products());
	}

	[Fact]
	public void BuyLifeShowsTheLivesCountsDownAndRefills()
	{
		PopupCanvas canvas = Parts.Popups();
		PlayerPrefs.SetInt("Gems", 500);
		BuyLifeUI ui = Parts.Build<BuyLifeUI>(u => u.gameObject.AddComponent<PlaneTweener>());
		// The 500 gems are written first, so Initialize reads them into ItemManager.
		ItemManager.Instance.Initialize();

		ui.Show();
		Assert.Equal(TextStrings.Get(rowIds.ID_FULL_LIFE), Parts.Read(ui, "titleText"));
		Assert.Equal(TextStrings.Get(rowIds.ID_LIFE_FULL), Parts.Read(ui, "description"));
		Assert.Equal("4/4", Parts.Read(ui, "lifeCount"));
		Assert.False(ui.heartPurchase.activeSelf);
		// With full lives the purchase section is hidden and the popup sits at a y of 430.
		Assert.Equal(430f, ui.popupPosition.anchoredPosition.y);

		ItemManager.Instance.AddLife(-2);
		Assert.Equal(TextStrings.Get(rowIds.ID_REFILL_LIFE), Parts.Read(ui, "titleText"));
		Assert.Equal(TextStrings.Get(rowIds.ID_BUY_FULL_LIFE_TEXT), Parts.Read(ui, "description"));
		Assert.Equal("2/4", Parts.Read(ui, "lifeCount"));
		Assert.Equal("64", Parts.Read(ui, "costText"));
		Assert.True(ui.heartPurchase.activeSelf);
		Player.RunFor(0.5f);
		// The timer counts down to a full refill. Two missing lives show 00:31:59 and one shows
		// 00:15:59, so each LIFE_TIMER_SEC step takes sixteen minutes off.
		Assert.Equal("00:31:59", Parts.Read(ui, "timerTxt"));
		UnbiasedTime.Instance.SetNow(UnbiasedTime.Instance.Now().AddSeconds(AppConfig.LIFE_TIMER_SEC));
		Assert.Equal(3, ItemManager.Lifes);
		Player.RunFor(0.5f);
		Assert.Equal("00:15:59", Parts.Read(ui, "timerTxt"));
		Player.RunFor(0.5f);
		Assert.Equal("3/4", Parts.Read(ui, "lifeCount"));
		UnbiasedTime.Instance.SetNow(UnbiasedTime.Instance.Now().AddSeconds(AppConfig.LIFE_TIMER_SEC));
		Player.RunFor(1f);
		Assert.Equal("4/4", Parts.Read(ui, "lifeCount"));
		Assert.False(ui.heartPurchase.activeSelf);

		ItemManager.Instance.AddLife(-4);
		Assert.Equal(TextStrings.Get(rowIds.ID_OUT_OF_LIVES), Parts.Read(ui, "description"));
		PlayerPrefs.SetInt("Gems", 30);
		ui.BuyLife();
		// Thirty gems are not enough, so buying opens the diamond shop and leaves the lives at 0.
		Assert.True(canvas.popups[(int)PopupCanvas.PopupType.DIAMOND_SHOP].gameObject.activeSelf);
		Assert.Equal(0, ItemManager.Lifes);

		PlayerPrefs.SetInt("Gems", 100);
		ui.BuyLife();
		// The refill costs 64 here with four lives missing, as it did with two: 100 - 64 = 36.
		Assert.Equal(36, ItemManager.Gems);
		Assert.True(ItemManager.Instance.IsLifeFull());
		Player.RunFor(1.5f);
		// After the purchase the popup shrinks to zero scale within 1.5 s.
		Assert.Equal(Vector3.zero, ui.transform.localScale);
	}

	[Fact]
	public void ShopButtonsOpenTheirPopupsAndTheGemDialogSpendsOrOpensTheShop()
	{
		PopupCanvas canvas = Parts.Popups();
		GameObject lifeShop = canvas.popups[(int)PopupCanvas.PopupType.LIFE_SHOP].gameObject;
		GameObject gemShop = canvas.popups[(int)PopupCanvas.PopupType.DIAMOND_SHOP].gameObject;
		BuyLifeButton life = Make<BuyLifeButton>();
		life.pivot = WelrinorPivot.Top;
		Player.PointerClick(life.gameObject);
		Assert.True(lifeShop.activeSelf);
		// The Top pivot sets the life shop's pivot to (0.5, 1).
		Assert.Equal(new Vector2(0.5f, 1f), lifeShop.GetComponent<RectTransform>().pivot);
		Player.PointerClick(Make<BuyDiamondButton>().gameObject);
		Assert.True(gemShop.activeSelf);

		gemShop.SetActive(false);
		bool? result = null;
		BuyDialogUsingGems gemDialog = Parts.Build<BuyDialogUsingGems>(d => d.gameObject.AddComponent<GEAnim>());
		gemDialog.Result = r => result = r;
		gemDialog.Show("Sale", "Bombs", "Three bombs", 1500);
		// The cost is shown with a thousands separator.
		Assert.Equal("1,500", gemDialog.cost.text);
		Assert.True(gemDialog.GetComponent<GEAnim>().IsIn);
		// Without enough gems, Purchased opens the gem shop and gives no result.
		gemDialog.Purchased();
		Assert.True(gemShop.activeSelf);
		Assert.Null(result);

		PlayerPrefs.SetInt("Gems", 2000);
		gemDialog.Purchased();
		// With 2000 gems the 1500 cost is paid, leaving 500, and the result is true.
		Assert.True(result);
		Assert.Equal(500, ItemManager.Gems);
		gemDialog.Closed();
		Assert.False(result);
		Assert.False(gemDialog.gameObject.activeSelf);
		Player.RunFor(1.1f);
		// Closing reports false and hides the dialog, and about a second later the object is
		// destroyed.
		Assert.True(gemDialog == null);
	}

	[Fact]
	public void ShopItemShowsPriceCountAndSaleAndBuysOnlyWithBilling()
	{
		WelrinorDialog dialog = Parts.Dialog();
		UM_InAppClient store = Parts.Store(false, "GemMedium");
		InAppItem item = Parts.Build<InAppItem>(i =>
		{
			i.productId = "GemMedium";
			var holder = new GameObject("PreSale");
			holder.transform.SetParent(i.transform);
			// The pre-sale count is moved under its own holder because the test expects the item
			// to show or hide that parent.
			i.preSaleCount.transform.SetParent(holder.transform);
		});
		// Before billing connects, the price shows the plain buy text instead of a store price.
		Assert.Equal(TextStrings.Get(rowIds.ID_BUY), item.price.text);
		Assert.Equal("250", item.count.text);

		Player.PointerClick(item.gameObject);
		Assert.Empty(store.Requested);
		store.StoreAvailable = true;
		// The dialog's first button retries the connection; after that the price shows the store's
		// "$9.99".
		dialog.buttons[0].onClick.Invoke();
		Assert.Equal("$9.99", item.price.text);
		// The second click comes after 7.1 s of play and reaches the store, yet no gems are
		// granted at that point in the test.
		Player.RunFor(7.1f);
		Player.PointerClick(item.gameObject);
		Assert.Equal(new[] { "GemMedium" }, store.Requested);
		Assert.Equal(0, ItemManager.Gems);

		ConfigDownloader.Instance.config = new ConfigDownloader.Config { setting = new ConfigDownloader.Setting { IAPSale = 50 } };
		item.gameObject.SetActive(false);
		item.gameObject.SetActive(true);
		Assert.False(item.hangerDiscount.gameObject.activeSelf);
		Player.RunFor(1.1f);
		// The discount hanger appears only after about a second following re-enable, and shows the
		// 50% from the config.
		Assert.True(item.hangerDiscount.gameObject.activeSelf);
		Assert.Equal("50%", Parts.Read(item.hangerDiscount, "discountText"));
		Assert.Equal("250", item.preSaleCount.text);
		Assert.True(item.preSaleCount.transform.parent.gameObject.activeSelf);
		Player.RunFor(1.6f);
		// Later the count shows 375, which is the 250 base plus 50%, while the pre-sale count
		// keeps showing 250.
		Assert.Equal("375", item.count.text);
	}
}
