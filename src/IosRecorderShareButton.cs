/*
 * A share button that, while a screen recording is running, stops it and swaps its image to a
 * video-share sprite with a gift badge; otherwise it behaves like the screenshot share button it
 * extends. Every WelrinorIosRecorder property shown returns false, so Check and OnClick currently
 * always take their fallback branches.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[System.Obsolete("Not doing recording")]
public class IosRecorderShareButton : ShareScreenshotButton 
{
	new void OnEnable()
	{
		base.OnEnable();
		Check();
	}
	public Sprite videoShareSprite;
	public Image giftIcon;

	void Check()
	{
		if( WelrinorIosRecorder.Instance.IsRecording )
		{
			WelrinorIosRecorder.Instance.StopRec();
			GetComponent<Image>().overrideSprite = videoShareSprite;
			giftIcon.gameObject.SetActive( GiftSharingManager.Instance.CanAwardGift() );
		}
		else
		{
			GetComponent<Image>().overrideSprite = null;
			SetImage();
			giftIcon.gameObject.SetActive( false );
		}
	}

	protected override void OnClick ()
	{
		if( WelrinorIosRecorder.Instance.HasRecording )
		{
			WelrinorIosRecorder.Instance.ShareRec();

			LeanTween.delayedCall (this.gameObject, 1.0f, () => {
				Check ();
			} );
		}
		else
		{
			base.OnClick();
		}
	}

	void OnDestroy() 
	{
		LeanTween.cancel( this.gameObject );
	}
}
