/*
 * Tests log in through the stubbed SPFacebook, whose AcceptedToken decides whether a login
 * succeeds. They then sign in through DalmelixLogin, which turns a Facebook or Google token into a
 * Cognito identity that becomes the cloud's UserId. Retries and logouts are counted from the lines
 * GameTest collects in logs.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.CognitoIdentity;
using UnityEngine;
using Welrinor;
using Welrinor.Dalmelix;
using Welrinor.Dalmelix.API;
using Xunit;

/// <summary>
/// The Facebook login and setting buttons, and the cloud's sign-in through Cognito.
/// </summary>
public class SocialLoginTests : GameTest
{
	static DalmelixLogin Login { get { return WelrinorSingleton<DalmelixLogin>.Instance; } }

	static string UserId { get { return WelrinorSingleton<Dalmelix>.Instance.UserId; } }

	/// <summary>
	/// Matches on the end of each line, so a prefix such as "Error: " does not matter.
	/// </summary>
	int Count(string log)
	{
		return logs.Count(l => l.EndsWith(log));
	}

	static void FacebookToken(string token)
	{
		SPFacebook.Instance.AcceptedToken = token;
		SPFacebook.Instance.Login();
	}

	[Fact]
	public void TheButtonsLogInAndTheSettingAsksBeforeLoggingOut()
	{
		Parts.Build<FbLoginButton>().FireClick();
		Assert.Equal(new[] { "public_profile", "user_friends" }, SPFacebook.Instance.LoginRequests.Single());
		Assert.False(FacebookManager.Instance.IsLoggedIn);

		WelrinorDialog dialog = Parts.Dialog();
		FbSettingButton setting = Parts.Build<FbSettingButton>();
		System.Func<string> label = () => setting.connectText.Get();
		Assert.Equal("Connect", label());
		Assert.False(setting.frame.gameObject.activeSelf);
		SPFacebook.Instance.AcceptedToken = "token";
		setting.FireClick();
		Assert.Equal(new[] { "public_profile" }, SPFacebook.Instance.LoginRequests[1]);
		Assert.Equal("Disconnect", label());
		Assert.True(setting.frame.gameObject.activeSelf);
		DalmelixLBCanvas.Instance.MyPhoto = new Texture2D(50, 50);
		Assert.Equal(50, setting.photo.overrideSprite.texture.width);

		// Both clicks must show the warning. Since the second click still shows it, button 1 kept
		// the login and button 0 logged out, and neither asked to log in again.
		foreach (int button in new[] { 1, 0 })
		{
			Player.RunFor(1f);
			setting.FireClick();
			Assert.Equal("If you log out, your progress will no longer be backed up.", dialog.messageText.Get());
			dialog.buttons[button].onClick.Invoke();
		}
		Assert.False(SPFacebook.Instance.IsLoggedIn);
		Assert.Equal("Connect", label());
		Assert.Null(setting.photo.overrideSprite);
		Assert.Equal(2, SPFacebook.Instance.LoginRequests.Count);
	}

	[Fact]
	public void SignInGetsAnIdentityRetriesLaterAndLogsOut()
	{
		WelrinorSingleton<DalmelixAPI>.Instance.DalmelixGameId = "bubbles";
		FacebookToken("fb");
		CognitoAWSCredentials.GiveIdentity("graph.facebook.com", "fb", "id-fb");
		Login.LoginFacebook();
		Assert.True(Login.IsLoggedIn);
		Assert.Equal("id-fb", UserId);

		CognitoAWSCredentials credentials = Login.CognitoCredentials;
		// Logout empties the old credentials' logins and puts a new credentials object in their
		// place.
		Login.Logout();
		Assert.Empty(credentials.Logins);
		Assert.NotSame(credentials, Login.CognitoCredentials);
		Assert.False(Login.IsLoggedIn);
		Assert.Equal("", UserId);

		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken = "g";
		Login.LoginGoogle();
		Assert.Contains("Error: Amazon.Runtime.AmazonServiceException : Cognito GetIdentityIdAsync: The identity pool can't be reached.", logs);
		// The run times add up to 2.1, 31.1, 32.1 and 91.1 seconds. Three attempts come in the
		// first two seconds, the fourth between 31.1 and 32.1, and no more before 91.1; the fifth,
		// in the following second, finds the identity.
		foreach (var (seconds, tries) in new[] { (2.1f, 3), (29f, 3), (1f, 4), (59f, 4) })
		{
			Player.RunFor(seconds);
			Assert.Equal(tries, Count("DalmelixLogin.GetCognitoId"));
		}
		CognitoAWSCredentials.GiveIdentity("accounts.google.com", "g", "id-g");
		Player.RunFor(1f);
		Assert.Equal("id-g", UserId);

		var load = new LoadScoreRequest { UserId = "", SocialIds = new List<string>() };
		Assert.False(load.HasAnythingToLoad());
		// CleanUp drops empty values, so only GameId is written, while the save takes UserId from
		// the signed-in identity and writes an empty score as {}.
		load.CleanUp();
		Assert.Equal("{\"GameId\":\"bubbles\"}", load.ToJson());
		var save = new SaveScoreRequest { Scores = new List<DalmelixScore> { new DalmelixScore() }, SocialMaps = new List<DalmelixSocialMap>() };
		Assert.True(save.HasDataToSave());
		save.CleanUp();
		Assert.Equal("{\"GameId\":\"bubbles\",\"UserId\":\"id-g\",\"Scores\":[{}]}", save.ToJson());
	}

	[Fact]
	public void ANotAuthorisedLoginLogsOutAndSignsInAgainTwiceEvenWhilePaused()
	{
		FacebookToken("old");
		CognitoAWSCredentials.Refuse("graph.facebook.com", "old");
		// With time scale 0, the retries still run, so their delays do not wait on scaled time.
		Time.timeScale = 0f;
		Login.LoginFacebook();

		Player.RunFor(10f);
		// Each of the three attempts with the refused token ends in a NotAuthorized exception and
		// a logout.
		Assert.Equal(3, Count("DalmelixLogin.GetCognitoId"));
		Assert.Equal(3, Count("Logging out from Dalmelix"));
		Assert.Equal(3, logs.Count(l => l.StartsWith("Exception: NotAuthorizedException")));
		Assert.False(Login.IsLoggedIn);
	}
}
