/*
 * Breaks a frozen bubble: it plays the Die animation, then detaches the bubble and flies it off
 * along a curve before destroying it.
 */
using UnityEngine;
using System.Collections;
using System;
using Welrinor;

public class FrostBubble : MonoBehaviour
{
    readonly float[] FLY_OUT_DURATION_RANGE = new float[] { 3f, 4f };
    [SerializeField]
    Animator animator;
    [SerializeField]
    AnimationCurve flyCurve;

    public void UnFreeze(bool onFire = false)
    {
        // Skipped when the object is inactive, since coroutines cannot start then, or when onFire
        // is set.
        if (gameObject.activeSelf && !onFire)
        {
            StartCoroutine(_UnFreeze());
        }
    }

    IEnumerator _UnFreeze()
    {
        animator.SetTrigger("Die");
        yield return new WaitForSeconds(0.55f);

        // Detaching keeps the bubble's world position but stops it following the old parent.
        transform.SetParent(null);
        yield return new WaitForSeconds(0.01f);
        // The target x is plus or minus the camera's orthographic size and y is between 0 and 4. A
        // random offset of 0.5 to 2 toward left, up or nowhere bends the path.
        float xPos = UnityEngine.Camera.main.orthographicSize * WelrinorRandom.getRandomSign();
        float yPos = UnityEngine.Random.Range(0f, 4f);

        Vector2 manipulate = WelrinorRandom.pickRandom(Vector2.left, Vector2.up, Vector2.zero) * UnityEngine.Random.Range(0.5f, 2f);
        Vector2 finalPos = new Vector2(xPos, yPos);
        FlyOut(finalPos, UnityEngine.Random.Range(FLY_OUT_DURATION_RANGE[0], FLY_OUT_DURATION_RANGE[1]), 0.25f, manipulate, () =>
        {
            Destroy(gameObject, 0);
        });
    }

    float FlyOut(Vector2 destination, float flyTime, float delay, Vector2 manipulate, Action onComplete = null)
    {
        var path = new LTBezierPath(new Vector3[] { transform.position, destination, destination + manipulate, destination });
        LeanTween.move(gameObject, path, flyTime).setDelay(delay).setEase(flyCurve).setOnComplete(onComplete);
        return delay + flyTime;
    }
}
