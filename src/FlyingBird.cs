/*
 * Drives one randomly chosen bird that flies along a spline, pauses now and then, and can be hit
 * once by a bubble. OnEnable decides whether the bird appears at all. A hit plays the hit
 * animation and, after a delay, hides the object and reports the hit. Delays run as coroutines on
 * this object, so disabling it cancels pending resumes and hit reports.
 */
using UnityEngine;
using System.Collections;
using System;
using Welrinor;
using SWS;

public class FlyingBird : MonoBehaviour
{
    [SerializeField]
    AnimalItem[] myAnimals;
    [SerializeField]
    splineMove birdMover;
    AnimalItem bird;
    Animator animController;
    bool isTest = AppConfig.TEST;
    const float HIT_RADIUS = 0.3f;
    bool isAlive = true;
    bool isPause = false;

    public void ScreenPoint ()
    {
        OffScreenPoint();
    }

    public void OffScreenPoint ()
    {
        // Pauses for 15 to 20 seconds, or 5 when AppConfig.TEST is set, and resets the rotation.
        PauseAnim(isTest ? 5f : UnityEngine.Random.Range(15f, 20f));
        birdMover.transform.rotation = Quaternion.Euler(Vector3.zero);
    }

    void PauseAnim (float delay)
    {
        birdMover.Pause();
        PlayAnim("Idle", true);
        DelayCall(delay, () =>
        {
            ResumeAnim();
        });
    }

    void ResumeAnim ()
    {
        PlayAnim("Flying", true);
        // The flying animation restarts even during a game pause, but movement waits for
        // OnGamePause to resume it.
        if (isPause)
        {
            return;
        }
        birdMover.Resume();
    }

    void InitializeBird()
    {
        //check setting first
        if (!WelrinorSetting.Instance.userSetting.animalOn || GameSceneLoader.Instance.IsBirdHit(GlobalData.GetCurrentLevel()) || !WelrinorRandom.getRandomWeightageBool(AppConfig.BIRD_SHOW_PERCENTAGE))
        {
            bird = null;
            gameObject.SetActive(false);
            return;
        }
        foreach (var item in myAnimals)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }
        isPause = false;
        isAlive = true;

        bird = WelrinorRandom.pickRandom(myAnimals);
        animController = bird.GetComponentInChildren<Animator>(true);
        birdMover.speed = AppConfig.GetBirdSpeed(GlobalData.GetCurrentLevel());
        birdMover.StartMove();
        PlayAnim("Flying", true);

        bird.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    void OnEnable()
    { 
        InitializeBird();
    }

    void OnDisable()
    {
        if (bird != null)
        {
            bird.gameObject.SetActive(false);
        }
        bird = null;
        StopAllCoroutines();
    }

    void PlayAnim(string name, bool loop = true)
    {
        if (animController != null && gameObject.activeSelf)
        {
            animController.Play(name);
        }
    }

    public bool IsHitByBubble(Vector3 bubblePosition)
    {
        if (!isAlive)
        {
            return false;
        }
        float distance = Vector3.Distance(bubblePosition, birdMover.transform.position);
        // Counts as a hit only within 0.3 units of the mover, and only while the bird is alive.
        return distance < HIT_RADIUS;
    }

    public void ShowBirdBrust()
    {
        if (!isAlive)
        {
            return;
        }
        // Clearing isAlive first turns any later hit or repeat call into a no-op.
        isAlive = false;
        birdMover.Stop();
        PlayAnim("Hit", true);
        gameObject.GetComponentInChildren<ParticleSystem>().Play();
        WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(BaseManager.Instance.ingameEffect.minusBubbleSound,0.65f);

        DelayCall(0.75f, () =>
        {
            bird.gameObject.SetActive(false);
            gameObject.SetActive(false);
            GameSceneLoader.Instance.BirdHit();
            GameplayController.Instance.BirdIsDead(birdMover.transform.position);
        });
    }

    public void OnGamePause(bool pause)
    {
        isPause = pause;
        // Unpausing always resumes movement; pausing only stops a living bird, because a hit
        // bird's mover is already stopped.
        if (pause && isAlive)
        {
            birdMover.Pause();
        }
        else
        {
            birdMover.Resume();
        }
    }

    void DelayCall(float delay, Action callback)
    {
        StartCoroutine(_DelayCall(delay, callback));
    }

    IEnumerator _DelayCall(float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        callback();
    }
}
