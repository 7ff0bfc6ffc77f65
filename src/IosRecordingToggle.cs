/*
 * A settings toggle for recording that hides itself when the recorder cannot record, and writes
 * every toggle change into userSetting.recordingOn.
 */
using UnityEngine;
using Welrinor;

public class IosRecordingToggle : WelrinorToggle
{
	void OnEnable()
	{
		base.OnEnable ();
		gameObject.SetActive( WelrinorIosRecorder.Instance.CanRecord );
		SetToggle( WelrinorSetting.Instance.userSetting.recordingOn );
	}

	public override void SetToggle (bool value)
	{
		base.SetToggle (value);
		WelrinorSetting.Instance.userSetting.recordingOn = value;
	}
}
