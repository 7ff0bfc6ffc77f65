/*
 * Moves the object through a list of waypoints, in world or local space, with separate x, y and z
 * curves for each segment. Each segment lasts totalDuration times the next entry of durations,
 * taken in travel order. Tween resets the listeners, places the object on the first waypoint and
 * aims at the second; Update moves along each segment, raises onReachWaypoint between segments
 * and, after the last one, raises onTweenComplete and sets the object inactive when deactiveOnEnd
 * is set.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;


/// <summary>
/// Per-axis easing curves for one segment; the linear defaults move each axis at an even rate.
/// </summary>
[Serializable]
class TweenCurve
{
    public AnimationCurve x = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve y = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public AnimationCurve z = AnimationCurve.Linear(0f, 0f, 1f, 1f);
}
/// <summary>
/// An int event, so waypoint listeners can be assigned in the inspector as well as by Tween.
/// </summary>
[Serializable]
public class TweenPointReached : UnityEvent<int>
{
}

[Serializable]
public class TweenComplete : UnityEvent
{
}

public class _TweenPosition : MonoBehaviour
{
    /// <summary>
    /// The curves for the segment between waypoints n-1 and n are taken from index n-1, in either
    /// direction, so this needs at least waypoints.Count - 1 entries.
    /// </summary>
    [SerializeField] TweenCurve[] tweenCurves;

    [SerializeField] List<Vector3> waypoints;
    /// <summary>
    /// Range keeps each entry within 0..1 in the inspector; entries are read in travel order, so in
    /// reverse durations[0] times the segment next to the last waypoint.
    /// </summary>
    [Range(0f,1f)]
    [SerializeField] List<float> durations; //duration for each waypoint, (normalized value) all should totalled up to 1


    [SerializeField] float totalDuration;
    [Header("Property Booleans")]
    [SerializeField] bool deactiveOnEnd;
    [SerializeField] bool useLocalPosition;
    [SerializeField] bool setCurrentPositionAsStart;
    [Header("Events")]
    [SerializeField] TweenPointReached onReachWaypoint;
    [SerializeField] TweenComplete onTweenComplete;

    //tween values
    bool isTweening = false;
    int durationIndex = 0;
    float startTime = 0;
    float singlePointDuration = 0;
    Vector3 startPostion; 
    Vector3 endPosition; 
    Vector3 tempPosition;
    int currentWaypoint = 0;
    int tweenDirection = 1;

    /// <summary>
    /// Writes the local or world position depending on useLocalPosition.
    /// </summary>
    Vector3 FinalPosition
    {
        set
        {
            if (useLocalPosition)
                transform.localPosition = value;
            else
                transform.position = value;
        }
    }
    void Update()
    {
        if (isTweening)
        {
            float factortime = Mathf.Min(Time.time - startTime, singlePointDuration);
            // Forward, currentWaypoint is the segment's upper end, so the curve index is one
            // lower; in reverse it is already the lower end. Either way, the segment from n-1 to n
            // uses curves n-1.
            int curve = tweenDirection == 1 ? currentWaypoint - 1 : currentWaypoint;
            float factorX = tweenCurves[curve].x.Evaluate(factortime / singlePointDuration);
            float factorY = tweenCurves[curve].y.Evaluate(factortime / singlePointDuration);
            float factorZ = tweenCurves[curve].z.Evaluate(factortime / singlePointDuration);

            FinalPosition = GetEvaluatedValue(startPostion , endPosition, factorX, factorY, factorZ);

            if (factortime == singlePointDuration)
            {
                FinalPosition = GetEvaluatedValue(startPostion, endPosition, factorX, factorY, factorZ);
                // The waypoint just reached becomes the start, and currentWaypoint steps on to the
                // next target.
                startPostion = waypoints[currentWaypoint];
                currentWaypoint += tweenDirection;

                // Stepping past either end finishes: onTweenComplete fires first, then tweening
                // stops and the active state is set. The final waypoint raises no onReachWaypoint.
                if (currentWaypoint < 0 || currentWaypoint >= waypoints.Count)
                {
                    onTweenComplete.Invoke();
                    isTweening = false;
                    gameObject.SetActive(!deactiveOnEnd);
                    return;
                }

                // Listeners get the index of the new target, one step past the waypoint just
                // reached.
                onReachWaypoint.Invoke(currentWaypoint);

                startTime = Time.time;
                endPosition = waypoints[currentWaypoint];

                durationIndex++;
                // Durations 0.25 and 0.75 with totalDuration 4 give segments of 1 and 3 seconds;
                // there must be one entry per segment.
                singlePointDuration = (totalDuration * durations[durationIndex]);
            }
        }
    }

    /// <summary>
    /// Interpolates each axis with its own factor; the formula is not clamped, so curve values
    /// above 1 or below 0 overshoot the segment.
    /// </summary>
    Vector3 GetEvaluatedValue(Vector3 start, Vector3 end, float xFactor, float yFactor, float zFactor)
    {

        Vector3 val = Vector3.zero;

        val.x = GetEvaluatedValue(start.x, end.x, xFactor);
        val.y = GetEvaluatedValue(start.y, end.y, yFactor);
        val.z = GetEvaluatedValue(start.z, end.z, zFactor);

        return val;
    }

    float GetEvaluatedValue(float start, float end, float factor)
    {
        return(start * (1f - factor)) + (end * factor);
    }


    /// <summary>
    /// Needs at least two waypoints, since the second one is read right away.
    /// </summary>
    public void Tween(List<Vector3> pointsToTravel, bool reverse, float duration, Action<int> onReachPoint, Action onComplete)
    {
        // Listeners of an earlier call are removed, so repeated tweens call only their own.
        onReachWaypoint.RemoveAllListeners();
        onTweenComplete.RemoveAllListeners();
        if(onReachPoint!= null)
            onReachWaypoint.AddListener((int point) => { onReachPoint(point); });
        if (onComplete != null)
            onTweenComplete.AddListener(() => { onComplete(); });
        
        durationIndex = 0;
        waypoints = pointsToTravel;
        tweenDirection = reverse ? -1 : 1;
        // A reverse run starts at the last waypoint.
        currentWaypoint = tweenDirection == 1 ? 0 : waypoints.Count - 1;

        totalDuration = duration;
        singlePointDuration = (totalDuration * durations[durationIndex]);

        startPostion = waypoints[currentWaypoint];

        // currentWaypoint now names the target, which Update's curve index relies on.
        currentWaypoint += tweenDirection;
        endPosition = waypoints[currentWaypoint];

        FinalPosition = startPostion;

        startTime = Time.time;
        isTweening = true;
    }

    public void Tween(List<Vector3> pointsToTravel, bool reverse, float duration, Action<int> onPointReach)
    {
        Tween(pointsToTravel, reverse, duration, onPointReach, null);
    }
    public void Tween(List<Vector3> pointsToTravel, bool reverse, float duration, Action onComplete)
    {
        Tween(pointsToTravel, reverse, duration, null,onComplete);
    }
    /// <summary>
    /// Reuses the serialized waypoints.
    /// </summary>
    public void Tween(bool reverse, float duration, Action onComplete = null)
    {
        Tween(waypoints, reverse, duration, null, onComplete);
    } 
    /// <summary>
    /// Also reuses totalDuration, which is the inspector value or the one last passed to Tween.
    /// </summary>
    public void Tween(bool reverse)
    {
        Tween(waypoints, reverse, totalDuration, null, null);
    }
}
