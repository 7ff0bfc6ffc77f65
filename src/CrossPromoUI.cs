using UnityEngine;
using Welrinor;

/// <summary>
/// The cross promotion popup: it shows one of the maker's other games and opens its store page.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class CrossPromoUI : WelrinorSingletonSafe<CrossPromoUI>
{
	/// <summary>
	/// The game the popup shows.
	/// </summary>
	public PromoApp App { get; private set; }

	public void Show(PromoApp app, WelrinorPivot pivot = WelrinorPivot.None)
	{
		App = app;
		if (!pivot.IsNone())
			GetComponent<RectTransform>().pivot = pivot.ToVector2();
		gameObject.SetActive(true);
	}

	public void OpenApp(PromoApp app)
	{
		Application.OpenURL(app.url);
	}
}
