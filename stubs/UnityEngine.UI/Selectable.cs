// Stand-in for Unity's UI controls (Selectable, Button): a touch going down and up moves a control through its
// pressed and normal states (a sprite swap shows the state's sprite), and a click on an interactable button raises
// onClick. Never drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
		public SpriteState spriteState;
		public Graphic targetGraphic;

		protected virtual void Awake() { }

		public virtual bool IsInteractable() { return interactable; }

		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (transition != Transition.SpriteSwap || !(targetGraphic is Image image)) return;
			image.overrideSprite = state == SelectionState.Pressed ? spriteState.pressedSprite
				: state == SelectionState.Highlighted ? spriteState.highlightedSprite
				: state == SelectionState.Disabled ? spriteState.disabledSprite : null;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (IsInteractable()) DoStateTransition(SelectionState.Pressed, false);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			DoStateTransition(IsInteractable() ? SelectionState.Normal : SelectionState.Disabled, false);
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
		}
	}

	/// <summary>Finds what a touch hits on its canvas; while disabled, nothing on that canvas takes touches.</summary>
	public class GraphicRaycaster : MonoBehaviour { }

	public abstract class LayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 spacing;
	}

	/// <summary>The size a layout group gives its element; -1 leaves it unset.</summary>
	public class LayoutElement : MonoBehaviour
	{
		public float preferredWidth = -1f;
		public float preferredHeight = -1f;
	}
}
