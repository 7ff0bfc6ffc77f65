/*
 * Button that runs the base click handling, then opens the default popup if a PopupCanvas instance
 * exists.
 */
using System;
using Welrinor;

[Obsolete("to deprecate")]
public class BuyDiamondButton : WelrinorButtonInteractable
{
	protected override void OnClick()
	{
		base.OnClick();
		if (WelrinorSingletonSafe<PopupCanvas>.HasInstance)
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show();
	}
}
