/*
 * Animates localScale between from and to over duration, eased by animCurve, and calls a callback
 * once the end is reached. StartTween runs from from to to and ReverseTween from to to from; both
 * snap the scale to the start value and restart the clock. DelayTween waits and then starts a
 * forward tween, and showOnEnable starts one each time the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System;

public class TweenScale : MonoBehaviour
{
    [SerializeField] Vector3 from;
    [SerializeField] Vector3 to;
    [SerializeField] float duration = 0.5f;
    [SerializeField] AnimationCurve animCurve;
    [SerializeField] bool isTweening;
    [SerializeField] bool showOnEnable;
    
    Vector3 start;
    Vector3 end;
    float startTime = 0;
    float factor = 0;

    /// <summary>
    /// Each start replaces it, so starting again before the end means the earlier callback is never
    /// called.
    /// </summary>
    [SerializeField]
    Action onComplete;
	
	public bool IsTweening
    {
        get { return isTweening; }
    }
    void Start()
    {
        startTime = Time.time;
    }

	void OnEnable(){
		if(showOnEnable)
			StartTween(()=>{Debug.Log("OnEnable");});
	}

	void Update ()
    {
	    if (isTweening)
        {
			// Clamped so the equality test below holds exactly once duration has passed.
			float factortime = Mathf.Min(Time.time - startTime, duration);
            factor = animCurve.Evaluate(factortime / duration);
            transform.localScale = (start * (1f - factor)) + (end * factor);

            if(factortime == duration)
            {
				transform.localScale = (start * (1f - factor)) + (end * factor);
                isTweening = false;
                if(onComplete != null)
                {
                    onComplete();
                }
            }
        }
	}

	public void StartTween( Vector3 start ,Vector3 end ,float duration ,Action callback =null){ 
		from = start;
		to = end;
		this.duration = duration;
		StartTween(callback);
	}

	public void StartTween(float duration, Action callback = null)
	{
		this.duration = duration;
		StartTween(callback);
	}

	public void StartTween( Action callback = null)
    {
        // start and end are fixed at each start, so changing from or to afterwards only affects
        // the next tween.
        start = from;
        end = to;
		transform.localScale = from;
		
        onComplete = callback;
        isTweening = true;
        startTime = Time.time;
    }

    /// <summary>
    /// null cannot become a float, so this call picks the Action overload.
    /// </summary>
    public void StartTween()
    {
        StartTween(null);
    }

	public void ReverseTween(float duration, Action callback = null)
	{
		this.duration = duration;
		ReverseTween (callback);
	}

	/// <summary>
	/// Swaps the ends; a duration set by the overload above stays in place for later forward tweens
	/// too.
	/// </summary>
	public void ReverseTween(Action callback = null)
    {
        start = to;
        end = from;
		transform.localScale = start;


        onComplete = callback;
        isTweening = true;
        startTime = Time.time;
    }


    /// <summary>
    /// The callback is kept by the delay and passed to the tween once the delay ends, so a tween
    /// still running meanwhile does not call it.
    /// </summary>
    public void DelayTween(float delaySecond, Action callback = null)
    {
        StartCoroutine(Delay(delaySecond, callback));
    }

    IEnumerator Delay(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        // Uses the from and to values current when the delay ends.
        StartTween(callback);
    }
    
}
