using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// The game's dialog box: a title, a message, an icon and buttons on its panel. Show fills the panel and opens it; a
/// click on one of its buttons closes it and raises Closed with that button's text (null for the close button).
/// ShowBuy and ShowBuyPack open it as an offer of the store, with the price on its one button.
/// </summary>
public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog>, IWelrinorDialog
{
	/// <summary>
	/// The sorting order of a dialog drawn on top, above the popups (the leaderboard is drawn at 99).
	/// </summary>
	const int ON_TOP_ORDER = 100;

	public TweenMe panel;
	public WelrinorText titleText;
	public WelrinorText messageText;
	public Image icon;
	/// <summary>
	/// The buttons, used from the first, each labelled by the TextMesh Pro text in it.
	/// </summary>
	public Button[] buttons;
	public Button closeButton;
	/// <summary>
	/// Shown for gems on offer: their count, the bonus and the bonus badge.
	/// </summary>
	public GameObject buyPanel;
	public WelrinorText rewardText;
	public WelrinorText bonusText;
	public GameObject bonusBadge;
	/// <summary>
	/// Shown for a pack: the counts of its four boosts.
	/// </summary>
	public GameObject packPanel;
	public WelrinorText[] packCounts;

	public event Action<string> Closed;

	protected override void Awake()
	{
		base.Awake();
		foreach (Button button in buttons)
		{
			TextMeshProUGUI label = button.GetComponentInChildren<TextMeshProUGUI>(true);
			button.onClick.AddListener(() => Close(label.text));
		}
		closeButton.onClick.AddListener(() => Close(null));
	}

	/// <summary>
	/// Opens the dialog with a button for each text (null gives one OK button) and, with showClose, the close button.
	/// The effect is how it appears (Scale0to1 is its panel's TweenMe.Show), the pivot where it is anchored (None
	/// leaves its own), the sound the name of the sound it opens with (the game's sounds are not part of these
	/// scripts), and onTop draws it above the popups. Whoever subscribed to an earlier opening is forgotten.
	/// </summary>
	public WelrinorDialog Show(string message, string title, string[] buttonTexts, bool showClose = false, Sprite iconSprite = null,
		TweenMe.ShowEffect effect = TweenMe.ShowEffect.Scale0to1, WelrinorPivot pivot = WelrinorPivot.None, string sound = null, bool onTop = false)
	{
		Closed = null;
		messageText.Set(message);
		titleText.Set(title);
		string[] texts = buttonTexts ?? new[] { TextStrings.Get(rowIds.ID_OK) };
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].gameObject.SetActive(i < texts.Length);
			if (i < texts.Length)
				buttons[i].GetComponentInChildren<TextMeshProUGUI>(true).text = texts[i];
		}
		closeButton.gameObject.SetActive(showClose);
		icon.sprite = iconSprite;
		icon.gameObject.SetActive(iconSprite != null);
		buyPanel.SetActive(false);
		packPanel.SetActive(false);
		if (!pivot.IsNone())
			panel.GetComponent<RectTransform>().pivot = pivot.ToVector2();
		Canvas canvas = panel.GetComponent<Canvas>();
		if (canvas != null)
		{
			canvas.overrideSorting = onTop;
			canvas.sortingOrder = ON_TOP_ORDER;
		}
		panel.Show();
		return this;
	}

	/// <summary>
	/// Offers gems (or, for a level pack, levels, so no gem count shows) with the bonus, its badge when isBonusGold,
	/// and the price on the buy button; the close button turns the offer down.
	/// </summary>
	public WelrinorDialog ShowBuy(Sprite itemIcon, string title, string message, string buyText, BillingManager.Currency reward,
		string bonus, bool isBonusGold, WelrinorPivot pivot, string sound, bool isLevelPack)
	{
		Show(message, title, new[] { buyText }, true, itemIcon, TweenMe.ShowEffect.Scale0to1, pivot, sound);
		buyPanel.SetActive(true);
		rewardText.Set(reward.Gold.ToString());
		rewardText.gameObject.SetActive(!isLevelPack);
		bonusText.Set(bonus);
		bonusBadge.SetActive(isBonusGold);
		return this;
	}

	/// <summary>
	/// Offers a pack: its boost counts, with every PackThemeUIController of the dialog set to the pack's theme.
	/// </summary>
	public WelrinorDialog ShowBuyPack(SeasonalPackManager.PackType theme, Sprite packIcon, string message, BillingManager.Currency reward,
		string title, string buyText, WelrinorPivot pivot)
	{
		Show(message, title, new[] { buyText }, true, packIcon, TweenMe.ShowEffect.Scale0to1, pivot);
		packPanel.SetActive(true);
		for (int i = 0; i < packCounts.Length; i++)
			packCounts[i].Set(reward.Boosts[i].ToString());
		foreach (PackThemeUIController themed in GetComponentsInChildren<PackThemeUIController>(true))
			themed.SetTheme(theme);
		return this;
	}

	/// <summary>
	/// Asks whether to leave: yes and no, with the close button or without.
	/// </summary>
	public WelrinorDialog ShowExitDialog(string message, string title, string yes, string no, bool showCloseButton, Sprite icon)
	{
		return Show(message, title, new[] { yes, no }, showCloseButton, icon);
	}

	public void SubscribeClosed(Action<string> onClosed)
	{
		Closed += onClosed;
	}

	void Close(string buttonText)
	{
		panel.CloseDisable();
		Action<string> closed = Closed;
		Closed = null;
		if (closed != null)
			closed(buttonText);
	}
}
