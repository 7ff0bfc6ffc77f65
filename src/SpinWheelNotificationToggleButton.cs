/*
 * Toggle button for the spin wheel notification user setting. On enable it reads the setting,
 * defaulting to on when no user setting exists, and shows the on or off sprite; each click flips
 * the state, swaps the sprite and writes the new state back.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class SpinWheelNotificationToggleButton : Welrinor.WelrinorButtonInteractable {


	public Sprite on;
	public Sprite off;
	
	public Image img;

	private bool isOn = false;

	void Awake () {
		time = 0.3f;
		base.Awake(); 

		// Falls back to an Image on the same object when none is assigned.
		if(img == null)
			img = GetComponent<Image>();
	}

	void OnEnable () {
		base.OnEnable();

		isOn = true;
		
		if(WelrinorSetting.HasUserSetting)
			isOn = WelrinorSetting.Instance.userSetting.spinNotificationOn;

		SetSprite();
	}

	protected override void OnClick () {
		base.OnClick();

		isOn = !isOn;

		SetSprite();

		WelrinorSetting.Instance.userSetting.spinNotificationOn = isOn;
	}

	private void SetSprite(){
		img.sprite = isOn ? on : off;
	}

}
