/*
 * Types out localized rows one character at a time, holds each for 2.5 seconds, erases it over
 * half a second and moves on to the next row. Set and Clear call each other through tween
 * callbacks, and every tween and timer is tied to this object, so OnDisable stops the cycle.
 * Without loop it stops after the last row and fires onAnimationComplete; with loop it wraps to
 * the first row.
 */
using UnityEngine;
using System;
using Google2u;
using Welrinor;

public class AnimateG2UTexts : WelrinorText {

    public bool loop = false, startRandomIndex = false;
    public Localization.rowIds[] rowIds;
    public bool showOnEnable = true;
    private int selectedIndex = 0;
    public System.Action onAnimationComplete;
    
    void OnEnable()
    {
        if( showOnEnable )
        {
            StartAnimation();
        }
    }
    
    public void StartAnimation()
    {
        Set( string.Empty);
        selectedIndex = 0;

        if( startRandomIndex )
        {
            selectedIndex = UnityEngine.Random.Range( 0, rowIds.Length );
        }
        
        LeanTween.delayedCall( gameObject, 0.25f, Set );
    }
    
    void Clear(){
        // Unity's equality treats a destroyed component as null, so tween callbacks that arrive
        // late stop here.
        if( this == null ) return;

        TweenLength( Get(), 0, 0.5f, () => {
            selectedIndex ++;
                                          
            if( loop ) 
            {
                selectedIndex = selectedIndex % rowIds.Length;
                Set();
            }
            else if( selectedIndex >= rowIds.Length )
            {
                if( onAnimationComplete != null ) onAnimationComplete();
            }
            else
            {                
                Set();
            }
        });
        
    }
    
    void Set(){

        if( this == null ) return;
        
        string currentValue = TextStrings.Get( rowIds[ Mathf.Clamp( selectedIndex, 0, rowIds.Length-1 )]);
        
        // Typing time grows with length up to a cap: 8 characters take 0.5 + 0.8 = 1.3 s, and 20
        // characters take 0.5 + 1.5 = 2 s.
        TweenLength( currentValue, currentValue.Length, 0.5f + Mathf.Min( 1.5f, currentValue.Length/10f), () => {
            LeanTween.delayedCall(gameObject, 2.5f, Clear );
        });
    }
    
    void TweenLength( string value, int to, float time, System.Action onComplete){
        
        int start = Get().Length;
        
        LeanTween.value( gameObject, new Action<float>( (float len )=>{
            if( this == null ) return;

            // The cast truncates, so a tween value of 3.7 shows three characters.
            int realLen = (int)len;
            if( realLen > 0 )
            {
                if( realLen <= value.Length )
                    Set( value.Substring( 0, realLen ) );
            }
            else
            {
                Set(string.Empty);
            }
        }), start, to, time).setOnComplete( ()=>{
            if( this == null ) return;

            onComplete();
        });
    }
    
    void OnDisable(){
        LeanTween.cancel( gameObject );
    }
}
