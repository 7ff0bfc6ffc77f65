/*
 * On enable, counts positive integer text up from 0 with LeanTween over value/7000 seconds,
 * clamped to 2–4, so 21000 takes 3 seconds.
 */
using UnityEngine;

public class TweenNumber : WelrinorText
{
    void OnEnable()
    {
        int val = 0;
        if (int.TryParse(Get(), out val) && val > 0)
        {
            LeanTween.value(gameObject, (float v) => { Set(((int)v).ToString()); }, 0, val, GetTweenTime(val));
        }
    }

    float GetTweenTime(int value)
    {
        return Mathf.Min(4f, Mathf.Max(2f, value / 7000f));
    }
}
