/*
 * A button that adds a press effect on top of the normal state transition. On press, sprite-swap
 * buttons move the target graphic's first child down and other buttons shrink the target graphic.
 * Leaving the pressed state puts back the saved value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CustomButton : Button
{
    private Vector3? basePosition;
    private Vector3? baseScale;
    private float delta = 12f;
    private float sizeDelta = 0.08f;

    public new void Awake() 
    {
        base.Awake();
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);

        if (state == SelectionState.Pressed)
        {
            if (this.transition == Transition.SpriteSwap)
            {
                basePosition = targetGraphic.transform.GetChild(0).localPosition;
                // Moves the first child down by delta, which is 12 local units.
                targetGraphic.transform.GetChild(0).localPosition = basePosition.Value - Vector3.up * delta;
            }
            else 
            {
                baseScale = targetGraphic.transform.localScale;
                // Shrinks the graphic by the sizeDelta fraction. A scale of 1 with the default
                // 0.08 becomes 0.92.
                targetGraphic.transform.localScale = baseScale.Value - baseScale.Value * sizeDelta;
            }
        }
        else if (this.transition == Transition.SpriteSwap)
        {
            if (basePosition != null)
            {
                targetGraphic.transform.GetChild(0).localPosition = basePosition.Value;
                basePosition = null;
            }
        }
        else
        {
            if (baseScale != null)
            {
                targetGraphic.transform.localScale = baseScale.Value;
            }
        }
    }

    public void SetSizeDelta(float sizeDelta)
    {
        this.sizeDelta = sizeDelta;
    }
}
