/*
 * Button that clears LevelSelectController.needShowPlayDialog after the base click handling.
 */
using Welrinor;

public class CancelAutoPlayButton : WelrinorButtonInteractable
{
	protected override void OnClick()
	{
		base.OnClick();
		LevelSelectController.needShowPlayDialog = false;
	}
}
