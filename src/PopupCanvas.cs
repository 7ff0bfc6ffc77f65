using UnityEngine;
using Welrinor;

/// <summary>
/// The canvas that holds the game's popups, one for each type; Show opens the one asked for.
/// </summary>
public class PopupCanvas : WelrinorSingletonSafe<PopupCanvas>
{
	public enum PopupType
	{
		DIAMOND_SHOP,
		LIFE_SHOP,
		DALMELIX_LEADERBOARD
	}

	/// <summary>
	/// The popup of each type, in the order of PopupType.
	/// </summary>
	public TweenMe[] popups;

	public TweenMe dalmelixLeaderboardPlane
	{
		get { return popups[(int)PopupType.DALMELIX_LEADERBOARD]; }
	}

	/// <summary>
	/// Opens the popup of that type at the pivot (None leaves its own) and, with an order above 0, draws it at that
	/// sorting order. The source says who asked, for the log.
	/// </summary>
	public void Show(PopupType type = PopupType.DIAMOND_SHOP, string source = "", WelrinorPivot pivot = WelrinorPivot.None, int order = 0)
	{
		WelrinorLog.Info("PopupCanvas Show " + type + " from " + source);
		TweenMe popup = popups[(int)type];
		if (!pivot.IsNone())
			popup.GetComponent<RectTransform>().pivot = pivot.ToVector2();
		Canvas canvas = popup.GetComponent<Canvas>();
		if (order > 0 && canvas != null)
		{
			canvas.overrideSorting = true;
			canvas.sortingOrder = order;
		}
		popup.Show();
	}
}
