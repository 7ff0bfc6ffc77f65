/*
 * Forwards an animation event's integer id to the onAnimationEnd UnityEvent when one is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventListener : MonoBehaviour
{
    public OnAnimationEnd onAnimationEnd;

    public void AnimationEvent(int id)
    {
        if (onAnimationEnd != null)
        {
            onAnimationEnd.Invoke(id);
        }
    }
}

[System.Serializable]
public class OnAnimationEnd : UnityEvent<int>{}
