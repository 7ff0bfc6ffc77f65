/*
 * Tests drive the Facebook gift list through a stubbed SPFacebook, where requests go into
 * AppRequests or arrive through LoadAppRequests. The list builds an FbGiftItem for each request it
 * keeps, and clicks either accept a received gift or send one a friend asked for. Req makes the
 * requests, Ui builds the list around a prefab fitted by Fit, and Shown reads back the active
 * items. Results are read from SentGifts, from player prefs and from the gift button's Animation.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;
using RT = FB_RequestActionType;

/// <summary>
/// The Facebook gift list: its button, the requests it shows, accepting and sending gifts, and its items.
/// </summary>
public class SocialGiftTests : GameTest
{
	const string GEM = AppConfig.FB_GIFT_GEM_ID, LIFE = AppConfig.FB_GIFT_LIFE_ID;

	/// <summary>
	/// Each request is pending and an hour old unless told otherwise, and FromName is "Friend "
	/// plus the sender id, which an item shows before friends load.
	/// </summary>
	static FB_AppRequest Req(string id, RT type, string gift, string from, double hoursAgo = 1, FB_AppRequestState state = FB_AppRequestState.Pending)
	{
		return new FB_AppRequest { Id = id, ActionType = type, Object = new FB_Object { Id = gift }, FromId = from, FromName = "Friend " + from,
			State = state, CreatedTime = DateTime.UtcNow.AddHours(-hoursAgo) };
	}

	/// <summary>
	/// An item as the list's prefab holds it: its action image is a button, its name truncates.
	/// </summary>
	static void Fit(FbGiftItem item)
	{
		item.actionImage.gameObject.AddComponent<Button>();
		item.playerName.gameObject.AddComponent<TruncateName>();
		// Each sprite is named after its field, so an assertion can tell which sprite an image
		// shows by overrideSprite.name.
		foreach (string field in new[] { "acceptLife", "acceptGold", "completedSprite", "acceptBg", "giveBg" })
			Languages.SetField(item, field, new Sprite { name = field });
	}

	static FbGiftsUI Ui(Transform parent = null, FbGiftItem template = null)
	{
		return Parts.Build<FbGiftsUI>(ui =>
		{
			ui.transform.SetParent(parent);
			// A given template replaces the built prefab, and Fit runs on whichever prefab the
			// list will copy.
			ui.giftItemPrefab = template ?? ui.giftItemPrefab;
			Fit(ui.giftItemPrefab);
		});
	}

	static FbGiftItem[] Shown(FbGiftsUI ui)
	{
		return ui.prefabParent.GetComponentsInChildren<FbGiftItem>();
	}

	static string Text(WelrinorText text)
	{
		return text.Get();
	}

	static void SignIn()
	{
		SPFacebook.Instance.AcceptedToken = "token";
		SPFacebook.Instance.Login();
	}

	[Fact]
	public void TheButtonPulsesForRequestsAndLoadsTheListOnce()
	{
		SPFacebook.Instance.AppRequests.Add(Req("1", RT.Request, GEM, "a"));
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		Player.RegisterAsset("FbGiftsUI", Ui(holder.transform).gameObject);
		FbGiftButton button = Parts.Build<FbGiftButton>(b => b.gameObject.AddComponent<Animation>());
		Animation pulse = button.GetComponent<Animation>();
		Player.Frame();
		Assert.True(pulse.enabled);

		button.FireClick();
		// The click puts the list under the button's parent, named without a clone suffix, and
		// hands it the button's pulse animation.
		Transform list = button.parent.Find("FbGiftsUI");
		Assert.True(list.gameObject.activeSelf);
		Assert.Same(pulse, list.GetComponent<FbGiftsUI>().giftButtonAnimator);
		list.gameObject.SetActive(false);
		// A second later the next click shows the hidden list again instead of making a second
		// copy.
		Player.RunFor(1f);
		button.FireClick();
		Assert.True(list.gameObject.activeSelf);
		Assert.Single(button.parent.GetComponentsInChildren<FbGiftsUI>());
	}

	[Fact]
	public void TheListLeavesOutExpiredCompletedClosedDuplicateAndRecentRequests()
	{
		// A gem request from c saved two hours ago makes c's new gem request count as recent, and
		// "done" is stored as completed. The 200-hour request is expired, "closed" is completed,
		// and "twice" repeats the type, gift and sender of 1.
		WelrinorObscuredPrefs.SetDate(GEM + "-Request-c", DateTime.UtcNow.AddHours(-2));
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("FbGiftsUI.CompletedRequests", "[\"done\"]");
		FB_AppRequest expired = Req("old", RT.Request, GEM, "b", 200);
		SPFacebook.Instance.AppRequests.AddRange(new[] { Req("1", RT.Request, GEM, "a"), expired, Req("closed", RT.Request, LIFE, "a", 1, FB_AppRequestState.Completed),
			Req("twice", RT.Request, GEM, "a"), Req("2", RT.Send, LIFE, "a"), Req("recent", RT.Request, GEM, "c"), Req("done", RT.Send, GEM, "d") });

		FbGiftsUI ui = Ui();
		Player.Frame();

		// Only 1, shown as a received gift, and 2, shown as an ask, are left, and the expired
		// request is also dropped from AppRequests.
		Assert.Equal(new[] { "Sent you gems", "Needs a life" }, Shown(ui).Select(i => Text(i.message)));
		Assert.DoesNotContain(expired, SPFacebook.Instance.AppRequests);
		Assert.True(ui.acceptParent.gameObject.activeSelf && ui.sendParent.gameObject.activeSelf && ui.giftButtonAnimator.isPlaying);
		Assert.False(ui.noGifts.activeSelf);

		// Loading replaces the items. With one ask there is no received gift, so the accept group
		// hides; with no requests the empty note shows, the send group hides and the pulse stops.
		SPFacebook.Instance.LoadAppRequests(Req("3", RT.Send, GEM, "e"));
		Assert.Single(Shown(ui));
		Assert.False(ui.acceptParent.gameObject.activeSelf);
		SPFacebook.Instance.LoadAppRequests();
		Assert.Empty(Shown(ui));
		Assert.True(ui.noGifts.activeSelf);
		Assert.False(ui.sendParent.gameObject.activeSelf || ui.giftButtonAnimator.isPlaying);
	}

	[Fact]
	public void AcceptingGivesTheGiftAndSendingCompletesOnlyWhenSent()
	{
		ItemManager.Instance.AddLife(-1);
		FB_AppRequest ask = Req("2", RT.Send, GEM, "b");
		SPFacebook.Instance.AppRequests.AddRange(new[] { Req("1", RT.Request, LIFE, "a"), ask });
		FbGiftItem[] items = Shown(Ui());

		// Accepting adds the life, marks the item with the completed sprite and removes its
		// request, leaving only the ask.
		items[0].ButtonClicked();
		Player.Frame();
		Assert.Equal(4, ItemManager.Lifes);
		Assert.Equal("completedSprite", items[0].actionImage.overrideSprite.name);
		Assert.Equal(new[] { ask }, SPFacebook.Instance.AppRequests);
		// While nobody is logged in, the send does nothing: the button stays clickable and the ask
		// is kept.
		items[1].ButtonClicked();
		Assert.True(items[1].actionImage.GetComponent<Button>().interactable);
		Assert.Contains(ask, SPFacebook.Instance.AppRequests);
		SignIn();
		items[1].ButtonClicked();
		Player.Frame();
		Assert.Equal(new[] { GEM, "b" }, SPFacebook.Instance.SentGifts.Single());
		Assert.Empty(SPFacebook.Instance.AppRequests);

		GiftUI gifts = Make<GiftUI>();
		gifts.giftEffect = Parts.Effect(GiftManager.GiftType.GEMS, null);
		gifts.destination = new GameObject("GemCounter").transform;
		FbGiftsUI ui = Ui();
		SPFacebook.Instance.LoadAppRequests(Req("3", RT.Request, GEM, "c"), Req("4", RT.Request, GEM, "d"), Req("5", RT.Send, GEM, "e"),
			Req("6", RT.Send, LIFE, "f"), Req("7", RT.Send, GEM, "g"));
		// The two received gem gifts are accepted. The three asks go out as one send per gift,
		// gems to e and g and a life to f, and Skip(1) leaves out the earlier send to b.
		ui.AcceptAwardGifts();
		ui.AcceptSendGifts();
		Assert.True(Player.RunUntil(() => ItemManager.Gems == 10, 5f));
		Assert.Equal(new[] { new[] { GEM, "e", "g" }, new[] { LIFE, "f" } }, SPFacebook.Instance.SentGifts.Skip(1));
		Assert.Empty(SPFacebook.Instance.AppRequests);
		Assert.True(ui.noGifts.activeSelf);
	}

	[Fact]
	public void CompletedRequestsAreSavedAndNotShownAgain()
	{
		SignIn();
		FB_AppRequest sent = Req("1", RT.Send, GEM, "a");
		SPFacebook.Instance.AppRequests.Add(sent);
		FbGiftsUI ui = Ui();
		// Destroy takes effect at the end of the frame, so the Frame removes this list before the
		// next one is built.
		ui.AcceptSendGifts();
		UnityEngine.Object.Destroy(ui.gameObject);
		Player.Frame();

		SPFacebook.Instance.AppRequests.AddRange(new[] { sent, Req("2", RT.Send, GEM, "a") });
		// Request 1 comes back but is stored as completed, so only 2 is shown; the stored list
		// holds ids as quoted JSON strings.
		FbGiftItem item = Shown(Ui()).Single();

		Assert.Equal("Needs gems", Text(item.message));
		Assert.Contains("\"1\"", PlayerPrefs.GetString("FbGiftsUI.CompletedRequests"));
	}

	[Fact]
	public void AnItemShowsTheRequestAndReloadsItsFriendWhenFriendsLoad()
	{
		// The server answers only b's picture path, with the head of a 64 by 64 PNG, and Graph API
		// calls are routed to it.
		using var server = new TestServer((path, body) => path.EndsWith("/b/picture") ? TestServer.Png(64, 64) : null);
		Player.RouteUrl("https://graph.facebook.com/", server.Url);
		FbGiftItem item = Parts.Build<FbGiftItem>(Fit);

		item.Initialize(Req("1", RT.Send, GEM, "a"));
		Assert.Equal(new[] { "Friend a", "Needs gems", "acceptGold", "giveBg" },
			new[] { Text(item.playerName), Text(item.message), item.actionImage.overrideSprite.name, item.bground.overrideSprite.name });
		item.Initialize(Req("2", RT.Request, LIFE, "b"));
		Assert.Equal(new[] { "Sent you a life", "acceptLife", "acceptBg" },
			new[] { Text(item.message), item.actionImage.overrideSprite.name, item.bground.overrideSprite.name });

		SignIn();
		// Once friends load, the item for b takes the loaded name, which TruncateName cuts to its
		// first word and "..", and fetches the photo from the server.
		SPFacebook.Instance.LoadFriends(new FB_UserInfo { Id = "b", Name = "Bartholomew Smith" });
		Assert.Equal("Bartholomew ..", Text(item.playerName));
		Assert.True(server.Until(() => item.playerPhoto.overrideSprite != null));
		Assert.Equal(64, item.playerPhoto.overrideSprite.texture.width);
	}

	[Fact]
	public void TheTemplateIgnoresFriendsLoadingAndAReusedItemCanBeClickedAgain()
	{
		FbGiftItem template = Parts.Build<FbGiftItem>();
		SPFacebook.Instance.AppRequests.AddRange(new[] { Req("1", RT.Request, GEM, "a"), Req("2", RT.Request, LIFE, "b") });
		FbGiftsUI ui = Ui(null, template);
		SignIn();

		// Accepting the first request and toggling the list off and on rebuilds it with only b's
		// request. The item shown must take the friend's name and be clickable again, even if its
		// object is the one clicked before.
		Shown(ui)[0].ButtonClicked();
		ui.gameObject.SetActive(false);
		ui.gameObject.SetActive(true);
		SPFacebook.Instance.LoadFriends(new FB_UserInfo { Id = "b", Name = "Bea" });

		FbGiftItem reused = Shown(ui).Single();
		Assert.Equal("Bea", Text(reused.playerName));
		Assert.True(reused.actionImage.GetComponent<Button>().interactable);
	}
}
