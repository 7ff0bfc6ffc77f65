/*
 * Checks reward and event features through components built by Parts or Make and a simulated
 * clock. The features are a timed pack sale, pack themes, social rewards, the total-stars button,
 * the gift icon effect, the timed bonus events, the spin notification toggle and the quest panel.
 * Quest and QuestPanel set up a shared quest state that two tests use: Quest sets the unbiased
 * clock, installs the quest and fills the sprite tables, and QuestPanel then builds a panel with
 * three task rows. Time-dependent results come from Player.RunFor or RunUntil, or from moving the
 * unbiased clock with SetNow.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using rowIds = Google2u.Localization.rowIds;
using GiftType = GiftManager.GiftType;
using PackType = SeasonalPackManager.PackType;

public class RewardTests : GameTest
{
	/// <summary>
	/// Fixed reference time for the unbiased clock, so quest end times and event timers give exact
	/// countdown strings.
	/// </summary>
	static readonly DateTime Start = new DateTime(2024, 5, 1, 9, 0, 0);

	[Fact]
	public void PackSaleCountsDownAThreeToNineMinuteDealThatCarriesOverAndEnds()
	{
		bool ended = false;
		var onEnd = new UnityEvent();
		onEnd.AddListener(() => ended = true);
		PackSaleFooter footer = Parts.Build<PackSaleFooter>(f => Languages.SetField(f, "onDurationComplete", onEnd));

		// After 60.5 s a deal of 3 to 9 minutes has between about 1:59 and 7:59 left, so the
		// minutes digit must be 01 to 07.
		Player.RunFor(60.5f);
		string shown = Parts.Read(footer, "saleText");
		Assert.Matches(@"^Special Deal 0[1-7] : \d\d$", shown);
		// A footer built later must show the same remaining time as the first one, so the deal
		// runs on while the footer is rebuilt rather than restarting.
		PackSaleFooter second = Parts.Build<PackSaleFooter>();
		Player.RunFor(0.3f);
		Assert.Equal(Parts.Read(footer, "saleText"), Parts.Read(second, "saleText"));

		Assert.True(Player.RunUntil(() => ended, 480f));
		// Ending at 180 to 541 s of unscaled time matches a deal of 3 to 9 minutes, with a second
		// of slack on top of 540 s.
		Assert.InRange(Time.unscaledTime, 180f, 541f);
		Assert.Equal("Special Deal 00 : 00", Parts.Read(footer, "saleText"));
		Player.RunFor(0.5f);
		// Half a second after the end, the child named tweenMe has shrunk to zero scale.
		Assert.Equal(Vector3.zero, footer.transform.Find("tweenMe").localScale);
	}

	[Fact]
	public void PackThemeShowsStylesAndPlacesItselfByPackType()
	{
		PackThemeUIController shown = Make<PackThemeUIController>();
		shown.setActive = true;
		shown.packType = PackType.CHRISTMAS;
		// With setActive on, the object is shown only when SetTheme gets the same pack type as
		// packType.
		shown.SetTheme(PackType.WELCOME);
		Assert.False(shown.gameObject.activeSelf);
		shown.SetTheme(PackType.CHRISTMAS);
		Assert.True(shown.gameObject.activeSelf);

		var sprite = new Sprite();
		var red = new Color(1f, 0f, 0f);
		PackThemeUIController image = new GameObject("Image", typeof(Image)).AddComponent<PackThemeUIController>();
		image.setStyle = image.isImage = image.setPosition = true;
		image.packThemeImage = new[] { new PackThemeImage { packType = PackType.PREMIUM, packImage = sprite, tintColor = red } };
		image.packThemePosition = new[] { new PackThemePosition { packType = PackType.PREMIUM, position = new Vector2(5f, 7f) } };
		image.SetTheme(PackType.PREMIUM);
		Assert.Same(sprite, image.GetComponent<Image>().sprite);
		Assert.Equal(red, image.GetComponent<Image>().color);
		Assert.Equal(new Vector2(5f, 7f), image.GetComponent<RectTransform>().anchoredPosition);
		// INDEPENDENCE has no entry, so the sprite from the last match stays in place while the
		// anchored position goes back to zero.
		image.SetTheme(PackType.INDEPENDENCE);
		Assert.Same(sprite, image.GetComponent<Image>().sprite);
		Assert.Equal(Vector2.zero, image.GetComponent<RectTransform>().anchoredPosition);

		var material = new Material();
		PackThemeUIController text = new GameObject("Text", typeof(TextMeshProUGUI)).AddComponent<PackThemeUIController>();
		text.setStyle = true;
		text.packThemeText = new[] { new PackThemeText { packType = PackType.WELCOME, fontMaterial = material, fontColor = red } };
		text.SetTheme(PackType.WELCOME);
		Assert.Same(material, text.GetComponent<TextMeshProUGUI>().fontSharedMaterial);
		Assert.Equal(red, text.GetComponent<TextMeshProUGUI>().color);
	}

	[Fact]
	public void SocialRewardShowsWhenAvailableAndCollectsItsGemsOrLivesOnce()
	{
		SocialRewardsUI ui = Parts.Build<SocialRewardsUI>(u =>
		{
			u.collectReward.gameObject.AddComponent<TweenMe>();
			u.collectReward.gameObject.SetActive(false);
		});
		CollectReward collect = ui.collectReward;
		FreeSocialRewardsButton gold = Parts.Build<FreeSocialRewardsButton>(b => b.reward = RewardType.GOLD);
		FreeSocialRewardsButton life = Parts.Build<FreeSocialRewardsButton>(b => b.reward = RewardType.BOOST);
		Player.Frame();
		Assert.False(gold.content.activeSelf);

		WelrinorSocialRewarder rewarder = WelrinorSocialRewarder.Instance;
		rewarder.rewards.Add(new WelrinorSocialRewarder.Reward { type = RewardType.GOLD, quantity = 20 });
		rewarder.rewards.Add(new WelrinorSocialRewarder.Reward { type = RewardType.BOOST, quantity = 1 });
		rewarder.rewards.Add(new WelrinorSocialRewarder.Reward { type = RewardType.GOLD, quantity = 5 });
		// The status change makes each button re-check availability. Gold now shows, but the life
		// button stays hidden while lives are full.
		SocialRewardsUI.RewardStatusChanged();
		Assert.True(gold.content.activeSelf);
		Assert.False(life.content.activeSelf);
		// Losing two lives is enough to make the life reward button appear without another status
		// call.
		ItemManager.Instance.AddLife(-2);
		Assert.True(life.content.activeSelf);

		gold.ButtonClicked();
		Assert.True(collect.gameObject.activeSelf);
		// The two GOLD entries of 20 and 5 are summed, so the collect panel shows 25.
		Assert.Equal("25", Parts.Read(collect, "quantity"));
		Assert.False(gold.content.activeSelf);
		collect.FireClick();
		Player.RunFor(1f);
		Assert.False(collect.gameObject.activeSelf);
		// The second click comes after the panel has closed and must not pay again, so the gems
		// stay at 25.
		collect.FireClick();
		Assert.Equal(25, ItemManager.Gems);

		life.ButtonClicked();
		Assert.Equal("1", Parts.Read(collect, "quantity"));
		collect.FireClick();
		Player.RunFor(1f);
		collect.FireClick();
		// Two lives were taken from four, so the one-life reward brings the count to 3. After both
		// collections no rewards remain.
		Assert.Equal(3, ItemManager.Lifes);
		Assert.False(rewarder.IsRewardsAvailable());
	}

	[Fact]
	public void TotalStarsOpenTheLeaderboardAndTheEarnedStarsDialog()
	{
		PopupCanvas canvas = Parts.Popups();
		WelrinorDialog dialog = Parts.Dialog();
		GameObject leaderboard = canvas.popups[(int)PopupCanvas.PopupType.DALMELIX_LEADERBOARD].gameObject;
		// A queued level is set before the click so the test can check that opening the
		// leaderboard clears it to 0.
		LevelSelectController.QueuedLevel = 12;
		TotalStarButton button = Make<TotalStarButton>();
		button.counter = new GameObject("Counter").AddComponent<TotalStarsCounter>();
		button.counter.totalStars = 25;
		button.counter.totalLevels = 10;

		button.FireClick();
		Assert.Equal(0, LevelSelectController.QueuedLevel);
		Assert.True(leaderboard.activeSelf);
		Assert.Equal(TextStrings.Get(rowIds.ID_EARNED_STARS), dialog.titleText.Get());
		// The expected 30 is three times the ten levels set on the counter, and 25 is the
		// counter's total stars.
		Assert.Contains("<color=#FACF00FF>25/30</color>", dialog.messageText.Get());
		Assert.True(dialog.closeButton.gameObject.activeSelf);
		dialog.buttons[0].onClick.Invoke();
		Player.RunFor(0.5f);
		Assert.False(leaderboard.activeSelf);
		Assert.False(dialog.panel.gameObject.activeSelf);
	}

	[Fact]
	public void GiftEffectFliesTheIconsOfAMatchingEntry()
	{
		Transform counter = new GameObject("Counter").transform;
		counter.position = new Vector3(100f, 50f, 0f);
		var sparkle = new GameObject("Sparkle");
		SpriteLoader.Instance.others.bonusLevelCoin = new Sprite();
		GiftEffect effect = Parts.Effect(GiftType.GEMS, sparkle);
		Func<Image[]> icons = () => UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name == "GiftEffect icon").ToArray();
		int reached = 0;

		// The effect only has an entry for GEMS, so a LIFE request makes no icons at all.
		effect.Show(GiftType.LIFE, counter, 1f, 3, () => reached++, false);
		Assert.Empty(icons());
		effect.Show(GiftType.GEMS, counter, 1f, 3, () => reached++, false);
		Assert.Equal(3, icons().Length);
		Assert.All(icons(), i => Assert.Same(SpriteLoader.Instance.others.bonusLevelCoin, i.sprite));
		// Each icon's scale falls within the entry's size range of 1 to 2.
		Assert.All(icons(), i => Assert.InRange(i.transform.localScale.x, 1f, 2f));

		// With three icons leaving 0.1 s apart, the callback has not run at 1.05 s, yet the copy
		// of the sparkle already stands at the counter. By 1.35 s the callback has run exactly
		// once for the batch, and all icons are gone.
		Player.RunFor(1.05f);
		Assert.Equal(0, reached);
		Assert.Equal(counter.position, GameObject.Find("Sparkle(Clone)").transform.position);
		Player.RunFor(0.3f);
		Assert.Equal(1, reached);
		Assert.Empty(icons());
	}

	[Fact]
	public void LifeEventHidesFor1000SecondsAfterItsResetAcrossARestart()
	{
		UnbiasedTime.Instance.SetNow(Start);
		TimelyEventsManager.Initilize();
		Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));

		TimelyEventsManager.ResetTime(TimelyEventsManager.BonusEvents.Life);
		Assert.False(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));
		Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.None));
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Initialising again under German culture, with its comma decimals and different date
		// order, checks that the stored reset time reads back correctly under another culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		TimelyEventsManager.Initilize();
		CultureInfo.CurrentCulture = culture;
		// At 990 s after the reset the event is still hidden, and at 1001 s it shows, which bounds
		// the hidden window at 1000 s.
		UnbiasedTime.Instance.SetNow(Start.AddSeconds(990));
		Assert.False(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));
		UnbiasedTime.Instance.SetNow(Start.AddSeconds(1001));
		Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));
	}

	[Fact]
	public void TheFirstReadOfTheTimedEventsWorksOnAFreshSave()
	{
		// The static cache is cleared through reflection so the BonusEventInfo getter must build
		// it from nothing, as on a fresh save.
		typeof(TimelyEventsManager).GetField("bonusEventInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

		Assert.Equal(2, TimelyEventsManager.BonusEventInfo.Length);
		Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.None));
	}

	[Fact]
	public void SpinNotificationToggleFlipsAndSavesTheSetting()
	{
		var on = new Sprite();
		var off = new Sprite();
		SpinWheelNotificationToggleButton toggle = Parts.Build<SpinWheelNotificationToggleButton>(t =>
		{
			t.on = on;
			t.off = off;
		});
		Assert.Same(on, toggle.img.sprite);
		// The toggle starts on the "on" sprite without any stored user setting.
		Assert.False(WelrinorSetting.HasUserSetting);

		toggle.FireClick();
		Assert.Same(off, toggle.img.sprite);
		// The first click both flips the sprite and creates the user setting with notifications
		// off.
		Assert.True(WelrinorSetting.HasUserSetting);
		Assert.False(WelrinorSetting.Instance.userSetting.spinNotificationOn);
		// Re-enabling the object makes it re-read the stored setting, and the sprite must stay
		// "off".
		toggle.gameObject.SetActive(false);
		toggle.gameObject.SetActive(true);
		Assert.Same(off, toggle.img.sprite);
	}

	static WelrinorQuestUI QuestPanel()
	{
		// Three rows are made by Part under the panel, so each row's own fields are wired and
		// Parts.Read can find its texts by field name.
		return Parts.Build<WelrinorQuestUI>(u => u.taskList = Enumerable.Range(0, 3)
			.Select(i => (WelrinorQuestTaskUI)Parts.Part(typeof(WelrinorQuestTaskUI), "Task" + i, u.transform)).ToArray());
	}

	static WelrinorQuest Quest()
	{
		UnbiasedTime.Instance.SetNow(Start);
		// The quest ends five hours after the clock's start. Its first task is 7 of 20 and
		// unfinished, and its Bomb task is already at 3 of 3.
		var quest = new WelrinorQuest { endTime = Start.AddHours(5), reward = new GiftManager.GiftReward(GiftType.GEMS, 30, ReasonLabel.Unknown) };
		quest.tasks.Add(new WelrinorQuestTask { type = WelrinorQuestType.REGULAR, identifier = "2", counter = 7, endCounter = 20 });
		quest.tasks.Add(new WelrinorQuestTask { type = WelrinorQuestType.BOOST, identifier = "Bomb", counter = 3, endCounter = 3 });
		WelrinorQuestManager.Instance.ActiveQuest = quest;
		// Three bubble sprites and ten boost icons let the task rows pick their icons by index.
		BubbleHolder.Instance.BubbleSprites = Parts.Sprites(3);
		SpriteLoader.Instance.boostIcons = Parts.Sprites(10);
		return quest;
	}

	[Fact]
	public void QuestPanelShowsTasksAndStateAndGivesTheRewardOnce()
	{
		WelrinorQuest quest = Quest();
		SpriteLoader.Instance.questBoostIcon.gems = new Sprite();
		WelrinorQuestUI ui = QuestPanel();
		WelrinorQuestTaskUI[] rows = ui.taskList;

		// Two tasks fill the first two rows, and the third row is hidden.
		Assert.Equal(new[] { true, true, false }, rows.Select(r => r.gameObject.activeSelf));
		// The regular task's identifier "2" maps to bubble sprite index 1 and to the pink colour
		// in the mission text.
		Assert.Same(BubbleHolder.Instance.BubbleSprites[1], rows[0].icon.sprite);
		Assert.Equal("Pop <size=60><color=#FEB534FF>20</color></size> pink bubbles", Parts.Read(rows[0], "mission"));
		Assert.Equal("7/20", Parts.Read(rows[0], "progress"));
		Assert.Same(SpriteLoader.Instance.boostIcons[(int)BoostType.Bomb], rows[1].icon.sprite);
		Assert.Equal(TextStrings.Get(rowIds.ID_COMPLETED), Parts.Read(rows[1], "progress"));
		Assert.Equal(1f, rows[1].transform.Find("fill").GetComponent<ProgressBar_Controller>().fillImage.fillAmount);
		// The reward button stays disabled while the first task is unfinished.
		Assert.False(ui.rewardButton.interactable);
		Assert.Equal(TextStrings.Get(rowIds.ID_COLLECT), Parts.Read(ui, "collectedWinText"));
		Assert.Same(SpriteLoader.Instance.questBoostIcon.gems, ui.rewardIcon.sprite);
		Assert.Equal("30", Parts.Read(ui, "rewardQuantity"));
		Assert.Equal(530f, ui.transform.Find("popupPosition").GetComponent<RectTransform>().anchoredPosition.y);
		Player.RunFor(2.5f);
		// Five hours less 2.5 s is 4:59:57.5, and the footer shows whole seconds, so it ends in
		// 04:59:57.
		Assert.EndsWith("<color=#FEB534FF>04:59:57</color>", Parts.Read(ui, "footerText"));

		quest.tasks[0].counter = 20;
		// The panel refreshes on enable, so toggling it picks up the finished counter.
		ui.gameObject.SetActive(false);
		ui.gameObject.SetActive(true);
		Assert.True(ui.rewardButton.interactable);
		Assert.True(ui.collectWinText.gameObject.activeSelf);
		ui.rewardButton.onClick.AddListener(ui.ClaimReward);
		Player.PointerClick(ui.rewardButton.gameObject);
		// Two clicks must award only once, so the gems stay at the quest's 30.
		Player.PointerClick(ui.rewardButton.gameObject);
		Assert.Equal(30, ItemManager.Gems);
		Assert.True(quest.IsAwarded);
		Assert.Equal(TextStrings.Get(rowIds.ID_AWARDED), Parts.Read(ui, "collectedWinText"));
	}

	[Fact]
	public void QuestFooterStartsWithItsPrefixAndTicksWithoutAQuest()
	{
		WelrinorQuest quest = Quest();
		WelrinorQuestUI ui = QuestPanel();
		Player.RunFor(0.5f);
		Assert.Equal(TextStrings.Get(rowIds.ID_ENDING_IN) + " <color=#FEB534FF>04:59:59</color>", Parts.Read(ui, "footerText"));
		quest.tasks[0].counter = 20;
		ui.ClaimReward();
		Player.RunFor(0.5f);
		Assert.StartsWith(TextStrings.Get(rowIds.ID_NEXT_IN) + " ", Parts.Read(ui, "footerText"));
		// Doubling the task list gives four tasks for three rows, and every row must then be
		// shown.
		quest.tasks.AddRange(quest.tasks.ToArray());
		ui.gameObject.SetActive(false);
		ui.gameObject.SetActive(true);
		Assert.All(ui.taskList, row => Assert.True(row.gameObject.activeSelf));

		// With no active quest the footer keeps ticking, and the test only requires that no
		// exception is logged.
		WelrinorQuestManager.Instance.ActiveQuest = null;
		Player.RunFor(0.5f);
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
	}
}
