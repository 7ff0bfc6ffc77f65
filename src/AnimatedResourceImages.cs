/*
 * Swaps the image's override sprite through the resources named resourcePath plus each file name,
 * one every half second, and wraps back to the first. The coroutine starts only when a path and at
 * least one name are set, and it stops on disable.
 */
using UnityEngine;
using System.Collections;
using Welrinor;

public class AnimatedResourceImages : MonoBehaviour 
{
    public string resourcePath;
    public string[] fileNames;
    UnityEngine.UI.Image myImg;

    void Awake()
    {
        myImg = GetComponent<UnityEngine.UI.Image>();
    }

    void OnEnable() 
    { 
        if( !string.IsNullOrEmpty( resourcePath ) && fileNames != null && fileNames.Length >0 )
        {
            StartCoroutine( Animate() );
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Animate() 
    {
        int index = 0;
        float lastTime = Time.realtimeSinceStartup;
        while(true)
        {
            myImg.overrideSprite = WelrinorSingleton<ResourceLoader>.Instance.GetSprite( resourcePath + fileNames[index], true );
            // This uses real time, so the frames keep changing while the time scale is zero.
            while( Time.realtimeSinceStartup - lastTime < 0.5f)
            {
                yield return null;
            }
            lastTime = Time.realtimeSinceStartup;
            index ++; 
            index = index % fileNames.Length;
        }
    }
}
