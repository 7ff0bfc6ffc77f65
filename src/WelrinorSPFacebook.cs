using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The game's helpers on Stan's Assets' Facebook client.
/// </summary>
public class WelrinorSPFacebook : WelrinorSingleton<WelrinorSPFacebook>
{
	const string PHOTO_URL = "https://graph.facebook.com/{0}/picture?type=square";

	/// <summary>
	/// Downloads the user's profile photo for onLoaded (null when it fails); keep keeps it for the next time.
	/// </summary>
	public void LoadFbUserPhoto(FB_UserInfo user, Action<Texture2D> onLoaded, bool keep)
	{
		DownloadImage.Instance.Download(string.Format(PHOTO_URL, user.Id), onLoaded, keep);
	}
}
