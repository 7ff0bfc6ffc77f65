// Stand-ins for Stan's Assets' social plug-ins: the Facebook client (SPFacebook) and its data, Google Play's auth token
// and the platform's share sheet. Facebook: sign-in, the app requests and friends the host lets load, deleting
// requests (done by the next frame) and sending gifts; a login leaves the player signed out unless the host accepted
// it, and a gift request fails while signed out. Google Play is signed out (no token) unless the host signs a player in.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FB_RequestActionType { Send, Request }

public enum FB_AppRequestState { Pending, Completed }

public class FB_Result
{
	public string Error;
	public bool Cancelled;
}

public class FB_UserInfo
{
	public string Id;
	public string Name;
}

public class FB_Object
{
	public string Id;
}

public class FB_AppRequest
{
	public string Id;
	public string FromId;
	public string FromName;
	public FB_RequestActionType ActionType;
	public FB_AppRequestState State;
	public DateTime CreatedTime;
	public FB_Object Object;

	/// <summary>Asks Facebook to delete the request: it is gone from the requests once that is done, by the next frame.</summary>
	public void Delete() { SPFacebook.Instance.deleting.Add(this); }
}

public class SPFacebook : SA.Common.Pattern.Singleton<SPFacebook>
{
	public static event Action<FB_Result> OnAuthCompleteAction;
	public static event Action OnLogOut;
	public static event Action<FB_Result> OnAppRequestsLoaded;
	public static event Action<FB_Result> OnFriendsDataRequestCompleteAction;

	/// <summary>Host API: the access token the next login gets; null, the player cancels it.</summary>
	public string AcceptedToken;
	/// <summary>Host API: the permissions each login asked for, oldest first.</summary>
	public readonly List<string[]> LoginRequests = new List<string[]>();
	/// <summary>Host API: each gift request sent: its object id, then the friends' ids.</summary>
	public readonly List<string[]> SentGifts = new List<string[]>();

	public bool IsLoggedIn { get; private set; }
	public string AccessToken { get; private set; }
	public readonly List<FB_AppRequest> AppRequests = new List<FB_AppRequest>();
	/// <summary>The friends by id, once loaded.</summary>
	public Dictionary<string, FB_UserInfo> friends { get; private set; }
	internal readonly List<FB_AppRequest> deleting = new List<FB_AppRequest>();

	internal static void Reset()
	{
		OnAuthCompleteAction = null;
		OnLogOut = null;
		OnAppRequestsLoaded = null;
		OnFriendsDataRequestCompleteAction = null;
	}

	void Update()
	{
		AppRequests.RemoveAll(deleting.Contains);
		deleting.Clear();
	}

	public void Login(params string[] scopes)
	{
		LoginRequests.Add(scopes);
		IsLoggedIn = AcceptedToken != null;
		AccessToken = AcceptedToken;
		OnAuthCompleteAction?.Invoke(new FB_Result { Cancelled = !IsLoggedIn });
	}

	public void Logout()
	{
		IsLoggedIn = false;
		AccessToken = null;
		friends = null;
		OnLogOut?.Invoke();
	}

	/// <summary>Asks the friends to accept the gift; it fails while signed out.</summary>
	public void SendGift(string title, string message, string objectId, string[] to, Action<FB_Result> callback)
	{
		var result = new FB_Result { Error = IsLoggedIn ? null : "Not logged in" };
		if (IsLoggedIn)
		{
			var sent = new List<string> { objectId };
			sent.AddRange(to);
			SentGifts.Add(sent.ToArray());
		}
		callback?.Invoke(result);
	}

	/// <summary>Host API: the player's app requests finish loading.</summary>
	public void LoadAppRequests(params FB_AppRequest[] requests)
	{
		AppRequests.Clear();
		AppRequests.AddRange(requests);
		OnAppRequestsLoaded?.Invoke(new FB_Result());
	}

	/// <summary>Host API: the player's friends finish loading.</summary>
	public void LoadFriends(params FB_UserInfo[] users)
	{
		friends = new Dictionary<string, FB_UserInfo>();
		foreach (FB_UserInfo user in users)
			friends[user.Id] = user;
		OnFriendsDataRequestCompleteAction?.Invoke(new FB_Result());
	}
}

/// <summary>Google Play's client: the sign-in's auth token, null until the host signs a player in.</summary>
public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public string loadedAuthToken;
}

/// <summary>The platform's share sheet: what it was given is kept (the host reads it), nothing is posted.</summary>
public static class UM_ShareUtility
{
	/// <summary>Host API: each share's caption, message and picture, oldest first.</summary>
	public static readonly List<KeyValuePair<string[], Texture2D>> Shared = new List<KeyValuePair<string[], Texture2D>>();

	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Shared.Add(new KeyValuePair<string[], Texture2D>(new[] { caption, message }, texture));
	}
}
