/*
 * Shows a baby bird theme. Outside test mode, when unlockedOnly is set and the theme is locked, it
 * deactivates itself. An optional lock marker shows whenever the theme is locked, and the item can
 * loop random animations.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Welrinor;
public class BabyBirdThemeDisplayItem : MonoBehaviour
{
    public RescueBirdTheme me;
    public bool unlockedOnly = false;
    public GameObject lockOnlyObj;
    public bool playDisplayAnim = false;

    void OnEnable()
    {
        if(!AppConfig.TEST && unlockedOnly && !WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me))
        {
            this.gameObject.SetActive(false);
        }
        if(lockOnlyObj!=null) lockOnlyObj.SetActive(!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me));
        if(playDisplayAnim)
        {
            PlayRandomAnim();
        }
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void PlayRandomAnim()
    {
        GetComponent<Animator>().Play(WelrinorRandom.pickRandom<string>("Idle","Happy","Sad","Fly_Down"));
        // Reschedules itself after 3 to 10 seconds, and the CancelInvoke in OnDisable ends the
        // loop.
        Invoke("PlayRandomAnim",UnityEngine.Random.Range(3f,10f));
    }
}
