/*
 * Button that opens the life-shop popup with its configured pivot, if a PopupCanvas instance
 * exists.
 */
using Welrinor;

public class BuyLifeButton : WelrinorButtonInteractable
{
	public WelrinorPivot pivot;
	
	protected override void OnClick()
	{
		base.OnClick();
		if (WelrinorSingletonSafe<PopupCanvas>.HasInstance) {
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show (PopupCanvas.PopupType.LIFE_SHOP, pivot: this.pivot);
		}
	}
}
