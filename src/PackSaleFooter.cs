/*
 * Runs a sale countdown on a footer label, then closes the footer and raises onDurationComplete
 * when time runs out. Start time and duration are static, so a new or re-enabled footer resumes a
 * countdown still in progress instead of starting over. WelrinorUpdate redraws the remaining
 * minutes and seconds each tick, measured in unscaled time.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class PackSaleFooter : Welrinor.WelrinorUpdater
{
    [SerializeField] WelrinorText saleText;//Time Display ( "Special Deal! 5:00" )
    [SerializeField] TweenMe tweenMe;

    [SerializeField]
    UnityEvent onDurationComplete;

    //static values
    static float startTime = 0f;
    static bool durationComplete = true;//to be true from start.
    static float duration = 0f;
    const int MIN_MINS = 3;//use to get duration : (MIN_MINS .. MAX_MINS)min
    const int MAX_MINS = 10;//use to get duration : (MIN_MINS .. MAX_MINS)min

    bool isRunning = false;
    float currentTime = 0f;

    float  Duration{
        get {
            // Integer Random.Range excludes the upper bound, so this yields 3 to 9 whole minutes,
            // that is 180 to 540 seconds.
            return UnityEngine.Random.Range(MIN_MINS, MAX_MINS) * 60;
        }
    }
    
    void Start()
    {
        StartCounter();
    }
    
    void OnDisable()
    {
        base.OnDisable();
        isRunning = false;
    }
    
    protected override void WelrinorUpdate()
    {
        base.WelrinorUpdate();

        if (isRunning)
        {
            // Clamped to duration so the equality test below becomes true exactly at the end.
            currentTime = Mathf.Min(Time.unscaledTime - startTime, duration);
            // With duration 300 and 75.4 seconds gone, 224 seconds remain and show as "03 : 44"
            // after the deal text.
            saleText.Set(string.Format("{0} {1:00} : {2:00}", 
                TextStrings.Get(Google2u.Localization.rowIds.ID_SPECIAL_DEAL), 
                (int)(duration - currentTime) / 60,
                (int)(duration - currentTime) % 60));
            if (currentTime == duration)
            {
                tweenMe.Close();
                onDurationComplete.Invoke();
                durationComplete = true;
                isRunning = false;

            }
        }
    }

    public void StartCounter()
    {
        // True when the last countdown has run out; at first both statics are 0, so it is true and
        // a new one starts. With start 100, duration 300 and now 250 it is false, and the old
        // start and duration are kept.
        durationComplete = Mathf.Min(Time.unscaledTime - startTime, duration) == duration;
        startTime = durationComplete ? Time.unscaledTime : startTime;
        StartCounter(durationComplete ? Duration : duration);
    }

    void StartCounter(float d)
    {
        gameObject.SetActive(true);
        duration = d;//Duration
        currentTime = 0f;
        isRunning = true;
        durationComplete = false;
        tweenMe.Show();
    }


}
