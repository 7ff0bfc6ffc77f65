using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// Shares a screenshot of the game with a line about it through the platform's share sheet.
/// </summary>
public class ShareScreenshotButton : WelrinorButtonInteractable
{
	public Sprite shareSprite;

	/// <summary>
	/// Shows the share picture on the button.
	/// </summary>
	protected void SetImage()
	{
		GetComponent<Image>().sprite = shareSprite;
	}

	protected override void OnClick()
	{
		base.OnClick();
		StartCoroutine(ShareScreenshot());
	}

	/// <summary>
	/// The screen is taken once the frame is drawn.
	/// </summary>
	IEnumerator ShareScreenshot()
	{
		yield return new WaitForEndOfFrame();
		UM_ShareUtility.ShareMedia(Communicator.GAME_NAME, Communicator.GetSharingText(), ScreenCapture.CaptureScreenshotAsTexture());
	}
}
