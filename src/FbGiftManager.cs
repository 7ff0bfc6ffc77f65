using System;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Sends gifts (gems or a life, by the gift's Facebook object) to Facebook friends as app requests.
/// </summary>
public class FbGiftManager : WelrinorSingleton<FbGiftManager>
{
	public void SendGift(string objectId, string friendId, Action<FB_Result> onSent)
	{
		SendGift(objectId, new[] { friendId }, onSent);
	}

	/// <summary>
	/// onSent, when given, gets the request's result: an Error, or Cancelled by the player.
	/// </summary>
	public void SendGift(string objectId, string[] friendIds, Action<FB_Result> onSent)
	{
		bool gems = objectId == AppConfig.FB_GIFT_GEM_ID;
		SPFacebook.Instance.SendGift(TextStrings.Get(gems ? rowIds.ID_FB_SEND_GEMS_TITLE : rowIds.ID_FB_SEND_LIFE_TITLE),
			TextStrings.Get(gems ? rowIds.ID_FB_SEND_GEMS_DESC : rowIds.ID_FB_SEND_LIFE_DESC), objectId, friendIds, onSent);
	}
}
