/*
 * After the base click handling, opens the popup of myType at pivot, but only when a PopupCanvas
 * instance exists.
 */
using UnityEngine;
using Welrinor;

public class PopupTypeButton : WelrinorButtonInteractable {
    public PopupCanvas.PopupType myType;
	public WelrinorPivot pivot;

    protected override void OnClick()
    {
        base.OnClick();
		if(WelrinorSingletonSafe<PopupCanvas>.HasInstance)
        	PopupCanvas.Instance.Show(myType,string.Empty, pivot);
    }
}
