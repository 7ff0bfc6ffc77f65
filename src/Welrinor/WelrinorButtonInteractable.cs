using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Welrinor
{
	/// <summary>
	/// Base of the game's buttons. It sits on an object with a Button and takes the button's click itself, running
	/// OnClick while the button is interactable, so clearing the button's listeners leaves it in place. Clicks closer
	/// together than <see cref="time"/> seconds of real time count once.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class WelrinorButtonInteractable : MonoBehaviour, IPointerClickHandler
	{
		const float DEFAULT_CLICK_GAP = 0.5f;

		/// <summary>
		/// The least time between two clicks; a subclass may set it before base.Awake, which gives it the default
		/// when it is unset, or after.
		/// </summary>
		protected float time;

		private Button button;
		private float nextClickTime;

		public bool IsInteractable
		{
			get { return button.interactable; }
			set { button.interactable = value; }
		}

		protected virtual void Awake()
		{
			if (time <= 0f)
				time = DEFAULT_CLICK_GAP;
			button = GetComponent<Button>();
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (button.IsInteractable())
				Clicked();
		}

		private void Clicked()
		{
			if (Time.realtimeSinceStartup < nextClickTime)
				return;
			nextClickTime = Time.realtimeSinceStartup + time;
			OnClick();
		}

		protected virtual void OnClick()
		{
		}

		/// <summary>
		/// Clicks the button from code: every listener and OnClick run, as for a touch.
		/// </summary>
		public void FireClick()
		{
			if (!button.IsInteractable())
				return;
			button.onClick.Invoke();
			Clicked();
		}

		public void AddOnClick(Action onClick)
		{
			button.onClick.AddListener(() => onClick());
		}
	}
}
