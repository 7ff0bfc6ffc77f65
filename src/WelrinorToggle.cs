using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// A switch: its image shows the on or the off sprite, and a click turns it over.
/// </summary>
public class WelrinorToggle : WelrinorButtonInteractable
{
	public Sprite on;
	public Sprite off;

	protected bool isOn;

	public virtual void SetToggle(bool value)
	{
		isOn = value;
		GetComponent<Image>().sprite = isOn ? on : off;
	}

	protected override void OnClick()
	{
		base.OnClick();
		SetToggle(!isOn);
	}
}
