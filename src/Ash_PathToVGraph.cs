/*
 * Turns a list of waypoints into per-axis velocity-over-lifetime curves on the given particle
 * systems, so particles trace the path at travelSpeed. It also moves this object after a target
 * for a set time. StartFollowingPath stores the path, rebuilds the curves and then starts the
 * follow coroutine; the curves read wayPoints, so the path must be set first. Each
 * UpdateParticleSystem call rewrites the keyframe arrays, totalDisctance and timeTaken.
 */
using UnityEngine;
using System.Collections;
using Welrinor;

public class Ash_PathToVGraph : WelrinorSingletonScene<Ash_PathToVGraph>
{
    [SerializeField]
    AnimationCurve x;
    [SerializeField]
    AnimationCurve y;
    [SerializeField]
    AnimationCurve z;

    [SerializeField]
    GameObject setActive;

    [SerializeField] 
    float xScale;

    [SerializeField]
    float yScale;

    [SerializeField]
    float zScale;

    Keyframe[] kx;
    Keyframe[] ky;
    Keyframe[] kz;

    public ParticleSystem[] particleSys;

    [SerializeField]
    float travelSpeed = 1f;
    [SerializeField]
    float timeTaken = 1f;
    [SerializeField]
    float totalDisctance = 9f;

    public Vector3 maxVal = Vector3.one;
    [SerializeField]
    Vector3[] wayPoints = new Vector3[] { };

    int Dir(float n)
    {
        return (n < 0) ? -1 : ((n > 0) ? 1 : 0);
    }

    public void StartFollowingPath(Vector3[] path, Transform t, float sec)
    {
        wayPoints = path;
        UpdateParticleSystem();
        StartCoroutine(FollowTransform(t,sec));
    }

    /// <summary>
    /// Shows the first child and copies the target's position each frame; it stops when sec runs
    /// out or the target is destroyed, then hides the child again.
    /// </summary>
    IEnumerator FollowTransform(Transform t, float sec)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        while (t != null && sec > 0)
        {
            transform.position = t.position;
            sec -= Time.deltaTime;
            yield return null;
        }
        transform.GetChild(0).gameObject.SetActive(false);
    }


    public void UpdateParticleSystem()
    {
        // Needs at least one waypoint: there is one key at time zero plus two per segment, so 3
        // waypoints give 5 keys; a single waypoint leaves only the zero key and a timeTaken of 0.
        kx = new Keyframe[ wayPoints.Length * 2 - 1];
        ky = new Keyframe[ wayPoints.Length * 2 - 1];
        kz = new Keyframe[ wayPoints.Length * 2 - 1];

        totalDisctance = 0f;

        for (int i = 1; i < wayPoints.Length; i++)
        {
            totalDisctance += Vector3.Distance(wayPoints[i - 1], wayPoints[i]);
        }

        // Lifetime is the time to cover the whole path; for example, segments of 3 and 4 units at
        // speed 1 give 7 seconds.
        timeTaken = totalDisctance / travelSpeed;

        kx[0].value = 0f;
        kz[0].value = 0f;
        ky[0].value = 0f;

        kx[0].time = 0f;
        ky[0].time = 0f;
        kz[0].time = 0f;


        for(int i = 1; i< wayPoints.Length; i++)
            {



            // Segment i owns keys 2i-1 and 2i, which hold its unit direction flat from the
            // segment's start to its end.
            int index = i * 2 - 1;


            Vector3 dir = wayPoints[i] - wayPoints[i - 1];

            float distance = dir.magnitude;

            dir.Normalize();

            kx[index].value = dir.x;
            // Adding a ten-thousandth makes a near-instant step to the new direction at the segment
            // start; float.Epsilon would be lost once the time is above zero.
            kx[index].time = kx[index - 1].time + 0.0001f;

            kx[index + 1].value = kx[index].value;
            // Each segment lasts its share of the path length, so times run from 0 to about 1 over
            // the lifetime.
            kx[index + 1].time = kx[index].time + distance / totalDisctance;
            maxVal.x = Mathf.Max(maxVal.x, kx[index].value);

            ky[index].value = dir.y;
            ky[index].time = ky[index - 1].time + 0.0001f;

            ky[index + 1].value = ky[index].value;
            ky[index + 1].time = ky[index].time + distance / totalDisctance;
            maxVal.y = Mathf.Max(maxVal.y, ky[index].value);

            kz[index].value = dir.z;
            kz[index].time = kz[index - 1].time + 0.0001f;

            kz[index + 1].value = kz[index].value;
            kz[index + 1].time = kz[index].time + distance / totalDisctance;
            maxVal.z = Mathf.Max(maxVal.z, kz[index].value);
        }

        x.keys = kx;
        y.keys = ky;
        z.keys = kz;

        // Unity evaluates these curves over normalized lifetime. In the 3-and-4 example, x
        // velocity stays at 1 until about time 0.43, that is 3 of 7 seconds, covering 3 units, and
        // then y velocity takes over for the rest.
        for (int i = 0; i < particleSys.Length; ++i)
        {
            particleSys[i].startLifetime = timeTaken;
            // The module and its MinMaxCurve fields are structs, so each is copied, changed and
            // assigned back.
            var velocityModule =  particleSys[i].velocityOverLifetime;
            {
                var minmax = velocityModule.x;
                minmax.curve = x;
                minmax.curveMultiplier = travelSpeed;
                velocityModule.x = minmax;
            }

            {
                var minmax = velocityModule.y;
                minmax.curve = y;
                minmax.curveMultiplier = travelSpeed;
                velocityModule.y = minmax;
            }

            {
                var minmax = velocityModule.z;
                minmax.curve = z;
                minmax.curveMultiplier = travelSpeed;
                velocityModule.z = minmax;
            }

        }
    }
}
