using System;
using Welrinor;

/// <summary>
/// The game's Facebook sign-in, through Stan's Assets' SPFacebook. OnLogin fires when a login has signed the player in.
/// </summary>
public class FacebookManager : WelrinorSingleton<FacebookManager>
{
	static readonly string[] BASIC_PERMISSIONS = { "public_profile" };
	static readonly string[] FRIENDS_PERMISSIONS = { "public_profile", "user_friends" };

	public static event Action OnLogin;

	public bool IsLoggedIn
	{
		get { return SPFacebook.Instance.IsLoggedIn; }
	}

	/// <summary>
	/// The signed-in player's access token, which the cloud's sign-in passes on.
	/// </summary>
	public string TokenString
	{
		get { return SPFacebook.Instance.AccessToken; }
	}

	public void Initialize()
	{
	}

	public void Login()
	{
		Login(BASIC_PERMISSIONS);
	}

	/// <summary>
	/// Logs in asking also for the friends who play, whose gifts and scores the game shows.
	/// </summary>
	public void LoginWithFriendsPermission()
	{
		Login(FRIENDS_PERMISSIONS);
	}

	void Login(string[] permissions)
	{
		SPFacebook.OnAuthCompleteAction -= AuthCompleted;
		SPFacebook.OnAuthCompleteAction += AuthCompleted;
		SPFacebook.Instance.Login(permissions);
	}

	void AuthCompleted(FB_Result result)
	{
		SPFacebook.OnAuthCompleteAction -= AuthCompleted;
		if (IsLoggedIn && OnLogin != null)
			OnLogin();
	}
}
