using UnityEngine.UI;
using Welrinor;

/// <summary>
/// A tab of the theme screen: a click opens its tab, and it can't be pressed while its tab is open.
/// </summary>
public class TabButton : WelrinorButtonInteractable
{
	public ThemeUI.TabType me;

	protected override void OnClick()
	{
		base.OnClick();
		WelrinorSingletonSafe<ThemeUI>.Instance.TabClicked(me);
	}

	public void TabValueChanged(ThemeUI.TabType selectedTab)
	{
		GetComponent<Button>().interactable = selectedTab != me;
	}
}
