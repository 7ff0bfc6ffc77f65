/*
 * Animates an enemy button's Spine skeleton. Initialized records whether the enemy is defeated and
 * resets the animation state. A live enemy gets completion and event handlers, so each finished
 * animation starts another from animations, either in order or at random. A defeated enemy loses
 * those handlers and plays dieAnimation once. Spine events named Smoke and Fire switch on the
 * first and second effect objects.
 */
using UnityEngine;
using Welrinor;
using Spine.Unity;
using Spine;
using Event = Spine.Event;

public class EnemyButtonUI : MonoBehaviour
{
    [SerializeField]
    private bool useFixedLoopAnimationArray = false;

    [SerializeField, SpineAnimation]
    private string[] animations;

    [SerializeField, SpineAnimation]
    private string dieAnimation;

    [SerializeField]
    private SkeletonAnimation spineAnimation = default;

    [SerializeField]
    private Spine.AnimationState spineAnimationState = default;

    [SerializeField]
    private GameObject[] effectPrefabs;

    int currentAnim = 0;

    bool IsDefeated { get; set; }

    public void Initialized(bool isDefeated)
    {
        IsDefeated = isDefeated;

        SetAnimationState();

        if (isDefeated)
        {
            PlayAnim(dieAnimation);
        }
    }

    void SetAnimationState()
    {
        currentAnim = 0;

        // With overwrite false, a skeleton that is already valid is kept, so its AnimationState
        // and any handlers on it carry over between repeated Initialized calls.
        spineAnimation.Initialize(false);
        spineAnimationState = spineAnimation.AnimationState;

        if (spineAnimationState != null && !IsDefeated)
        {
            // Removing each handler before adding it keeps a single subscription when Initialized
            // runs more than once.
            spineAnimationState.Complete -= SpineAnimationState_Complete;
            spineAnimationState.Complete += SpineAnimationState_Complete;
            spineAnimationState.Event -= SpineAnimationState_OnEvent;
            spineAnimationState.Event += SpineAnimationState_OnEvent;
        }
        else if (spineAnimationState != null)
        {
            // A defeated enemy drops the handlers an earlier call added.
            spineAnimationState.Complete -= SpineAnimationState_Complete;
            spineAnimationState.Event -= SpineAnimationState_OnEvent;
        }
    }

    void PlayAnim(string animName)
    {
        spineAnimationState.SetAnimation(0, animName, false);
    }

    void SpineAnimationState_Complete(TrackEntry trackEntry)
    {
        // Steps through the array and wraps around, so with three names the index goes 0, 1, 2, 0.
        // An empty array makes this modulo divide by zero.
        currentAnim = (currentAnim + 1) % animations.Length;
        if (useFixedLoopAnimationArray)
        {
            PlayAnim(animations[currentAnim]);
        }
        else
        {
            PlayAnim(WelrinorRandom.pickRandom(animations));
        }
    }

    void SpineAnimationState_OnEvent(TrackEntry trackEntry, Event e)
    {
        if (e.Data.Name == "Smoke")
        {
            effectPrefabs[0].SetActive(true);
        }
        else if (e.Data.Name == "Fire")
        {
            effectPrefabs[1].SetActive(true);
        }
    }

    private void HideAllEffects()
    {
        for (int i = 0; i < effectPrefabs.Length; i++)
        {
            effectPrefabs[i].SetActive(false);
        }
    }
}
