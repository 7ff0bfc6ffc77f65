/*
 * Forwards each click of this button to dupButton, either at once or after delayTime. The target's
 * interactable state is checked when the forward actually fires.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class DuplicateButton : WelrinorButtonInteractable
{
#region Fields
	public WelrinorButtonInteractable dupButton;
	public bool addDelay;

	[SerializeField] private bool timeIndependent;
	[SerializeField] private float delayTime = 0.5f;
#endregion

#region Unity Callbacks
	protected override void OnClick()
	{
		base.OnClick();
		if(addDelay)
		{
			// With timeIndependent set, the delay runs on real time and still elapses while
			// Time.timeScale is zero.
			LeanTween.delayedCall(gameObject, delayTime, () => Fire()).setUseEstimatedTime(timeIndependent);
		}
		else
		{
			Fire();
		}
	}
#endregion

#region Service Handlers
	void Fire()
	{
		if(dupButton != null && dupButton.IsInteractable)
		{
			dupButton.FireClick();
		}
	}
#endregion
}
