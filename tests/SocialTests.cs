/*
 * Tests check components that reach outside the game through stubs: Audience Network test devices,
 * AndroidJavaObject calls registered by class and method, the Communicator's ids and random texts,
 * receipts posted to a local TestServer, and sharing and recording without a screen recorder. Each
 * test checks the stub's recorded state or the lines GameTest collects in logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Welrinor.Dalmelix.API;
using Xunit;

/// <summary>
/// The ad test devices, the Communicator, the receipt validation test and the sharing and recording buttons.
/// </summary>
public class SocialTests : GameTest
{
	[Fact]
	public void TestDevicesAreAddedWithTheAndroidIdHashedOnAndroid()
	{
		Make<FbAddTestDevices>();
		Player.Frame();
		// Off Android, two fixed device hashes are registered and no exception is logged.
		Assert.Equal(new[] { "d8a798a44dff1cec6c7c92c21bb43a4f", "a6dc9016adb2f6380ec89b1e99781b4c" }, AudienceNetwork.AdSettings.TestDevices);
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));

		var activity = new AndroidJavaObject("Activity");
		var resolver = new AndroidJavaObject("ContentResolver");
		// The registered calls answer the chain currentActivity, getContentResolver and
		// Settings.Secure.getString, which returns an id only for that resolver and the android_id
		// key.
		AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", a => activity);
		AndroidJavaObject.Register("Activity", "getContentResolver", a => resolver);
		AndroidJavaObject.Register("android.provider.Settings$Secure", "getString", a => a[0] == (object)resolver && (string)a[1] == "android_id" ? "9774d56d682e549c" : null);
		Application.platform = RuntimePlatform.Android;
		Make<FbAddTestDevices>();
		Player.Frame();
		// The second component adds to the same list, so after two fixed entries from each run the
		// device entry is at index 4. It is upper-case hex, as Convert.ToHexString gives, while
		// Md5Sum itself returns lower-case.
		Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("9774d56d682e549c"))), AudienceNetwork.AdSettings.TestDevices[4]);
		Assert.Equal("d47674ac2c7e54972b55dccb0338e717", FbAddTestDevices.Md5Sum(""));
	}

	[Fact]
	public void TheCommunicatorGivesIdsPathsAndTextsInTheLanguage()
	{
		Assert.Equal("com.calvolin.WitchPop", Communicator.PACKAGE);
		var setting = ScriptableObject.CreateInstance<WelrinorLibSetting>();
		setting.amazonUnderground = true;
		Player.RegisterAsset("WelrinorLibSetting", setting);
		// PACKAGE is worked out again on each access, so the setting's flag adds the suffix at
		// once.
		Assert.Equal("com.calvolin.WitchPop.underground", Communicator.PACKAGE);
		Assert.Equal("SpaceCatsPop", Communicator.GetDalmelixGameIdFromFbGameId(Social.FB_GAME_ID_SPACE_CATS));
		Assert.Equal("", Communicator.GetDalmelixGameIdFromFbGameId("unknown"));
		Assert.Matches("^https://s3.amazonaws.com/game-site.example/ref/interstitials/[1-4].png$", Communicator.GetMyPromoPicPath());

		string[] missYou = Communicator.GetMissYouNotificationText();
		Assert.Equal(10, missYou.Length);
		Assert.Contains("Witch Pop misses you. Come back and play!", missYou);
		Assert.Same(missYou, Communicator.GetMissYouNotificationText());
		// If texts are picked at random from a pool, 400 draws make it near certain that each one
		// appears, so the distinct count is the pool's size: 15 sharing, 7 rate-me and 8 invite
		// texts.
		Func<Func<string>, string[]> draws = text => Enumerable.Range(0, 400).Select(i => text()).Distinct().ToArray();
		Assert.Equal(15, draws(Communicator.GetSharingText).Length);
		Assert.All(draws(Communicator.GetSharingText), t => Assert.EndsWith(" game-site.example", t));
		Assert.Equal(7, draws(Communicator.RateMeDialog).Length);
		Assert.Contains("I am playing Witch Pop. Come pop some bubbles with me!", draws(Communicator.GetSharingTextWithoutLink));
		Assert.Equal(8, draws(Communicator.FbInviteDialog).Length);
		foreach (Func<int, string> message in new Func<int, string>[] { Communicator.GetBooMessage, Communicator.GetChasingMessage })
		{
			// With level 7, every boo and chasing text carries the link and some of them name the
			// level.
			string[] texts = draws(() => message(7));
			Assert.All(texts, t => Assert.Contains("game-site.example", t));
			Assert.Contains(texts, t => t.Contains("in level 7 - "));
		}
	}

	[Fact]
	public void TheLambdaTestPostsEachReceiptAndLogsTheAnswer()
	{
		using var server = new TestServer((path, body) => path == "/prod/validate/apple" && body.Contains("\"TransactionId\":\"1000000046178817\",\"Receipt\":\"ew0KCSJzaWdu")
			&& body.Contains("\"ProductId\":\"com.melmevan.download\"") ? Encoding.UTF8.GetBytes("{}") : null);
		Player.RouteUrl("https://api.service.example/", server.Url);
		WelrinorSingleton<DalmelixAPI>.Instance.Initialize("bubbles", "KEY", false, false);
		var test = Make<DalmelixLambdaTest>();

		// Each case waits for a new receipt warning before the next one runs, so the answers are
		// logged in case order.
		foreach (Action testCase in new Action[] { test.Correct, test.WrongProductId, test.WrongTransactionId, test.WrongReceipt })
		{
			int answers = logs.Count(l => l.StartsWith("Warning: Receipt"));
			testCase();
			Assert.True(server.Until(() => logs.Count(l => l.StartsWith("Warning: Receipt")) > answers));
		}

		// Substring(17) strips "Warning: Receipt ". Only the correct receipt gets the server's
		// 200; the three wrong ones get its 400.
		Assert.Equal(new[] { "validated successfully.  IsSuccess:True , Error:" }.Concat(Enumerable.Repeat("validation failed. IsSuccess:False , Error:400 Bad Request", 3)),
			logs.Where(l => l.StartsWith("Warning: Receipt")).Select(l => l.Substring(17)));
		// The first body also carries the product, its price and currency, the game, and the
		// player's time zone, gems, level and stars.
		Assert.Contains("\"ProductName\":\"test product name or 100 EUR\",\"Price\":100.0,\"Currency\":\"EUR\",\"AdvertiserId\":\"\",\"GameId\":\"bubbles\",\"UserId\":\"\",\"TimeZone\":-7,\"Gems\":2000,\"Level\":50,\"Stars\":100}", server.Requests[0]);
	}

	[Fact]
	public void WithoutARecorderTheShareButtonSharesAScreenshotAndTheToggleHides()
	{
		var shareSprite = new Sprite();
		IosRecorderShareButton share = Parts.Build<IosRecorderShareButton>(b =>
		{
			b.gameObject.AddComponent<Image>().overrideSprite = new Sprite();
			b.shareSprite = shareSprite;
		});
		// Without a recorder, the image shows the share sprite and the gift icon stays hidden. A
		// click shares the title and a linked text with a screenshot 1920 high.
		Assert.Same(shareSprite, share.GetComponent<Image>().overrideSprite);
		Assert.False(share.giftIcon.gameObject.activeSelf);
		share.FireClick();
		Player.Frame();
		var shared = UM_ShareUtility.Shared.Single();
		Assert.Equal("Witch Pop", shared.Key[0]);
		Assert.EndsWith(" game-site.example", shared.Key[1]);
		Assert.Equal(1920, shared.Value.height);

		IosRecordingToggle toggle = Parts.Build<IosRecordingToggle>(t => t.gameObject.AddComponent<Image>());
		// The toggle hides itself, yet SetToggle still saves the off value to the setting and to
		// player prefs.
		Assert.False(toggle.gameObject.activeSelf);
		toggle.SetToggle(false);
		Assert.False(WelrinorSetting.Instance.userSetting.recordingOn);
		Assert.Equal(0, PlayerPrefs.GetInt("UserSetting.RecordingOn"));
		Assert.False(Make<GiftSharingIcon>().gameObject.activeSelf);
	}
}
