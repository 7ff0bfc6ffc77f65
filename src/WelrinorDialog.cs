using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// The game's message box: a title, a message, an icon and its answer buttons. A press on a button closes the box
/// and tells Closed that button's label.
/// </summary>
public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog>
{
	public WelrinorText title;
	public WelrinorText message;
	public Image icon;
	/// <summary>
	/// The answer buttons, first the yes then the no; each shows its label on the text in its children.
	/// </summary>
	public Button[] buttons;
	/// <summary>
	/// Closes the box with no answer.
	/// </summary>
	public Button closeButton;

	string[] labels = new string[0];

	/// <summary>
	/// The answer pressed when the box closed; the handlers are those added since it was last shown.
	/// </summary>
	public event Action<string> Closed;

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < buttons.Length; i++)
		{
			int index = i;
			buttons[i].onClick.AddListener(() => Close(labels[index]));
		}
		closeButton.onClick.AddListener(() => Close(string.Empty));
	}

	/// <summary>
	/// Asks whether to leave: yes and no, with the close button or without.
	/// </summary>
	public WelrinorDialog ShowExitDialog(string message, string title, string yes, string no, bool showCloseButton, Sprite icon)
	{
		Closed = null;
		labels = new[] { yes, no };
		this.title.Set(title);
		this.message.Set(message);
		this.icon.sprite = icon;
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].GetComponentInChildren<WelrinorText>(true).Set(labels[i]);
		closeButton.gameObject.SetActive(showCloseButton);
		gameObject.SetActive(true);
		return this;
	}

	void Close(string buttonText)
	{
		gameObject.SetActive(false);
		if (Closed != null)
			Closed(buttonText);
	}
}
