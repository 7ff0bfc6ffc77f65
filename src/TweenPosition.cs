/*
 * Moves the object's local position along a list of points one segment at a time, each taking an
 * equal share of duration and eased by animCurve. A run starts at the first point, or the last in
 * reverse, and calls its callback once the far end is reached. Pressing A or B starts a forward or
 * reverse run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TweenPosition : MonoBehaviour
{
    [SerializeField] List<Vector3> points;
    [SerializeField] float duration;
    [SerializeField] AnimationCurve animCurve;
    [SerializeField] bool isTweening;

	int startIndex = 0;
	int endIndex = 0;
	int direction = 1;
    float startTime = 0;
    float factor = 0;
	float singlePointDuration = 0;
	Action onTweenComplete = null;

	void Update ()
    {
		if (isTweening)
        {
			// Clamped so the equality test below holds exactly when the segment ends.
			float factortime = Mathf.Min(Time.time - startTime, singlePointDuration);
            factor = animCurve.Evaluate(factortime / singlePointDuration);
            transform.localPosition = (points[startIndex] * (1f - factor)) + (points[endIndex] * factor);

            if (factortime == singlePointDuration)
            {
                transform.localPosition = (points[startIndex] * (1f - factor)) + (points[endIndex] * factor);
                startTime = Time.time;
				// The reached point becomes the next start. With 3 points forward, segments run 0
				// to 1 and 1 to 2; then endIndex becomes 3 and the run stops.
				startIndex = endIndex;
				endIndex += direction;

				if(endIndex < 0 || endIndex >= points.Count )
				{
					isTweening = false;
					if(onTweenComplete != null)
					{
						onTweenComplete();
					}
				}
			}
        }

		if(Input.GetKeyDown(KeyCode.A))
		{
			Tween(false);
		}
		if (Input.GetKeyDown(KeyCode.B))
		{
			Tween(true);
		}

    }

    /// <summary>
    /// Each overload replaces points or duration and then starts a run, forward unless reverse is
    /// passed.
    /// </summary>
    public void Tween(List<Vector3> points, float duration, Action callback = null)
    {
        this.points = points;
        this.duration = duration;
        Tween(false, callback);
    }

	public void Tween(float duration, Action callback = null)
	{
		this.duration = duration;
		Tween(false, callback);
	}

	public void Tween(bool reverse,float duration, Action callback = null)
	{
		this.duration = duration;
		Tween(reverse, callback);
	}

	public void Tween( bool reverse =false, Action callback = null)
    {
        // Fewer than two points give no segment, so the call is ignored and the callback is never
        // stored.
        if (points.Count < 2)
            return;

		startIndex = reverse ? points.Count -1 :0;
		endIndex = reverse ? points.Count-2 : 1;
		direction = reverse ? -1 : 1;

		// The duration is shared by the segments: with 5 points and a duration of 2, each of the 4
		// segments takes 0.5 seconds.
		singlePointDuration = duration / (points.Count - 1);

        transform.localPosition = points[startIndex];

        onTweenComplete = callback;

        startTime = Time.time;
        isTweening = true;
        
    }
}
