/*
 * Drives a demo tutorial: pressing A waits initialDelay, slides the bot from startPosition to
 * endPosition, shows the speech bubble, then plays the first Tutorial entry. That entry runs a
 * repeating cycle in which pre-placed bubbles pop in one by one, optionally gain fire or snake
 * effects, and burst into particles coloured by their IDs. A special bubble releases a bird, and
 * everything vanishes behind a fade before the next colour row. Steps are chained through
 * LeanTween callbacks and delays rather than Update. durations needs at least two entries, and the
 * burst colour arrays at least seven.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

public class TutorialBot : MonoBehaviour {
    [SerializeField]
    private Tutorial[] tutorials;

    [Header("Tweening")]
    [SerializeField]
    private Vector3 startPosition;
    [SerializeField]
    private Vector3 endPosition;
    [SerializeField]
    private float initialDelay;
    [SerializeField]
    private float[] durations;

    [Header("Shared Component")]
    [SerializeField]
    private GameObject speechBubble;
    [SerializeField]
    private SpriteRenderer imageBase;
    [SerializeField]
    private Transform bubbleBoard;
    [SerializeField]
    private GameObject babyBirdItem;

    [Header("Prefab")]
    [SerializeField]
    private Bubble bubblePrefab;
    [SerializeField]
    private GameObject bubbleBurstPFX;

    [Header("Fade Effect")]
    [SerializeField]
    private GameObject fadeSpriteObj;
    [SerializeField]
    private float fadeInDuration;
    [SerializeField]
    private float fadeOutDelay;
    [SerializeField]
    private float fadeOutDuration;

    [Header("PFX Color")]
    [SerializeField]
    private Color[] bubbleBurstColors;
    [SerializeField]
    private Gradient[] bubbleBurstGradient;

    [Header("Animation List")]
    [SerializeField]
    private string[] animationNames;

    [Header("BubbleBoards & PFX")]
    [SerializeField]
    private Bubble[] bubbleBoardX3;
    /// <summary>
    /// Burst particles paired with bubbleBoardX3 by index; there must be no more of these than
    /// bubbles.
    /// </summary>
    [SerializeField]
    private GameObject[] particleRowX3;

    private const int MAX_BUBBLE = 3;
    private const float BUBBLE_SPACING = 0.43f;
    private const float BUBBLE_SPAWN_DURATION = 0.25f;
    private const float BUBBLE_RADIUS = 0.65f;
    private const float GAP_BETWEEN_BUBBLE = 0.1f;

    private List<Bubble> activeBubbles;
    private List<GameObject> activeParticles;

    /// <summary>
    /// Indexed [layer, row, slot]. TutorialLoop reads only layer 1 and picks the row by colorIndex;
    /// -1 marks an empty slot.
    /// </summary>
    private int[,,] tutorialBubbles = new int[,,] { { { 1, 1, 1 }, { 2, 2, 2 }, { -1, -1, -1 } }, { { 1, 101, 1 }, { 2, 201, 2 }, { -1, -1, -1 } }, { { 1, 1, 19 }, { 2, 19, 2 }, { 19, 3, 3 } } };

    private enum BotState {
        None,
        Entry,
        Info,
        Effect,
        Complete
    }
    [Serializable]
    private struct Tutorial {
        public string tutorialName; //Editor Reference
        public Sprite exclamatorySprite;
        public Sprite initialBubble;
        public int[] bubbleArray;
        public int[] effectIndex;
        public GameObject effectObj;
    }

    // Use this for initialization
    void Start () {
        activeBubbles = new List<Bubble>();
        activeParticles = new List<GameObject>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // Each press starts a separate run of the sequence.
            StartCoroutine(_StartTutorial());
        }
    }

    private IEnumerator _StartTutorial()
    {
        yield return new WaitForSeconds(initialDelay);
        ChangeState(BotState.Entry);
    }

    /// <summary>
    /// None and Complete trigger nothing. Each other state schedules the next one from a tween
    /// callback.
    /// </summary>
    private void ChangeState(BotState newState) {
        switch (newState) {
            case BotState.Entry:
                OnEntry();
                break;
            case BotState.Info:
                OnInfo();
                break;
            case BotState.Effect:
                OnEffect();
                break;
            case BotState.Complete:
                break;
        }
    }

    private void OnEntry()
    {
        gameObject.transform.localPosition = startPosition;
        // Snaps to startPosition, moves over durations[0] seconds, then enters Info, which waits
        // durations[1] seconds before Effect.
        LeanTween.moveLocal(gameObject, endPosition, durations[0]).setEase(LeanTweenType.linear).setOnStart(() => {
        }).setOnComplete(() => {
            ChangeState(BotState.Info);
        });
    }

    private void OnInfo()
    {
        speechBubble.SetActive(true);

        LeanTween.delayedCall(gameObject, durations[1], () => {
            ChangeState(BotState.Effect);
        });
    }

    private void OnEffect()
    {
        // Only the first configured tutorial is played.
        InitializeTutorial(tutorials[0]);
    }

    private void PlayAnimation(string animName, bool loop, int timeScale)
    {

    }

    private void InitializeTutorial(Tutorial tutorial)
    {
        // Replaces the empty lists from Start with copies of the serialized boards.
        activeBubbles = new List<Bubble>(bubbleBoardX3);
        activeParticles = new List<GameObject>(particleRowX3);

        // With an exclamatory sprite, the image tweens in, waits one second, then loops with
        // extraEffectIndex 2, which matches no effect branch but adds a 2-second pause. Without
        // one, -1 means no extra pause.
        if (tutorial.exclamatorySprite != null)
        {
            imageBase.sprite = tutorial.exclamatorySprite;
            imageBase.GetComponent<TweenMeNonUI>().Show(() => {
                LeanTween.delayedCall(gameObject, 1, () => {
                    TutorialLoop(0, 2);
                });
            });
        }
        else
        {
            TutorialLoop(0, -1);
        }
    }

    private void TutorialLoop(int colorIndex, int extraEffectIndex)
    {
        // Animate the spawning of the bubbles
        float delay = 0;
        int slot = 0;
        Bubble specialBubble = null;
        activeBubbles.ForEach(x =>
        {
            // Example: colorIndex 1 gives ids 2, 201 and 2 to the first three bubbles.
            x.SetBubbleColor(tutorialBubbles[1, colorIndex, slot], false);
            x.transform.localScale = Vector3.zero;
            x.gameObject.SetActive(true);
            // Bubbles start at zero scale and grow to BUBBLE_RADIUS, with delays of 0, 0.1 and 0.2
            // seconds.
            LeanTween.scale(x.gameObject, Vector3.one * BUBBLE_RADIUS, BUBBLE_SPAWN_DURATION).setEase(LeanTweenType.easeOutBack).setDelay(delay);
            delay += GAP_BETWEEN_BUBBLE;
            slot++;

            // If several bubbles are special, the last one wins.
            if (x.special == 1)
            {
                specialBubble = x;
            }
        });

        // Get total animating time
        float burstDelay = (activeBubbles.Count * BUBBLE_SPAWN_DURATION) + ((activeBubbles.Count - 1) * GAP_BETWEEN_BUBBLE);
        float extraEffectDelay = extraEffectIndex == -1 ? 0 : 2;

        LeanTween.delayedCall(gameObject, burstDelay, () =>
        {
            // Spawn extra effect
            if (extraEffectIndex != -1)
            {
                for (int i = 0; i < activeBubbles.Count; i++) {
                    // Index 0 sets fire and 1 sets a snake on each bubble; other values add
                    // nothing.
                    if (extraEffectIndex == 0) {
                        activeBubbles[i].SetFire(i);
                    } else if (extraEffectIndex == 1) {
                        activeBubbles[i].SetSnake(0, i);
                    }
                }
            }

            // Burst Bubbles
            LeanTween.delayedCall(gameObject, extraEffectDelay, () => {
                for (int i = 0; i < activeParticles.Count; i++)
                {
                    activeBubbles[i].gameObject.SetActive(false);
                    // An empty place (-1) has nothing to burst.
                    if (activeBubbles[i].ID == -1) continue;
                    // Bubble ID 1 uses colour entry 0. Larger IDs such as 201 are clamped to entry
                    // 6 in SetParticleColor.
                    SetParticleColor(activeParticles[i], activeBubbles[i].ID - 1);
                    activeParticles[i].SetActive(true);
                }

                if (specialBubble != null)
                {
                    FlyAwayBird(specialBubble.ID - 1, specialBubble.transform.position);
                }
            });
        });

        // Add delay for burst anim
        burstDelay += extraEffectDelay;

        // With extraEffectIndex 2 and three bubbles, this fires at 0.95 + 2 + 2 = 4.95 seconds,
        // after the burst scheduled at 0.95 + 2.
        LeanTween.delayedCall(gameObject, burstDelay + extraEffectDelay, () =>
        {
            // Fade Effect
            ShowFadeEffect(() =>
            {
                // Colour rows cycle 0, 1, 2, 0, and each fade schedules the next cycle.
                colorIndex = (colorIndex + 1) % 3;
                TutorialLoop(colorIndex, extraEffectIndex);
            });
        });
    }

    private void FlyAwayBird(int theme, Vector3 startPosition)
    {
        babyBirdItem.transform.position = startPosition;

        // Right edge of the screen at mid height, then two units further right, so the bird leaves
        // the view.
        Vector2 destination = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2f, 0.0f));
        destination = destination + Vector2.right * 2;

        // Bends the path up, down or not at all, by 1 to 2 units.
        Vector2 manipulate = WelrinorRandom.pickRandom(Vector2.down, Vector2.up, Vector2.zero) * UnityEngine.Random.Range(1f, 2f);

        babyBirdItem.SetActive(true);
        // theme selects the animation, so animationNames must cover the special bubble's ID minus
        // one.
        babyBirdItem.GetComponent<Animator>().Play(animationNames[theme]);

        FlyMe(destination, 2, 0, manipulate, LeanTweenType.linear, null, () => {
            babyBirdItem.SetActive(false);
        });
    }

    private float FlyMe(Vector2 destination, float flyTime, float delay, Vector2 manipulate, LeanTweenType leanTweenType = LeanTweenType.linear, AnimationCurve curve = null, Action onComplete = null) {
        Vector3[] boardThrowPositions = new Vector3[4] {
            babyBirdItem.transform.position,
            destination,
            destination + manipulate,
            destination
        };

        // The four points form one Bezier curve from the bird's position to destination, with
        // manipulate offsetting one control point.
        LTBezierPath ltPlayerFlyOffPath = new LTBezierPath(boardThrowPositions);
        LTDescr descr = LeanTween.move(this.babyBirdItem, ltPlayerFlyOffPath, flyTime).setDelay(delay).setOvershoot(0.3f).setOnComplete(onComplete);
        if (leanTweenType == LeanTweenType.animationCurve && curve != null) {
            descr.setEase(curve);
        } else {
            descr.setEase(leanTweenType);
        }

        // Total time until the bird arrives; FlyAwayBird ignores it.
        return (delay + flyTime);
    }

    public Bubble CreateBubbleOfId(int id, Vector3 position)
    {
        // Returned inactive under bubbleBoard, at full bubble scale.
        Bubble bubble = Instantiate(bubblePrefab, bubbleBoard);
        bubble.transform.localPosition = position;
        bubble.transform.localScale = Vector3.one * BUBBLE_RADIUS;
        bubble.transform.SetParent(bubbleBoard, false);

        bubble.gameObject.SetActive(false);

        return bubble;
    }

    public GameObject CreateParticle(Vector3 spawnPosition)
    {
        GameObject particle = Instantiate(bubbleBurstPFX, bubbleBoard);
        particle.transform.localPosition = spawnPosition;

        return particle;
    }

    public void SetParticleColor(GameObject particle, int index)
    {
        // Any index above 5 uses entry 6, so both colour arrays need at least seven entries.
        index = index > 5 ? 6 : index;

        var particleSystem = particle.GetComponent<ParticleSystem>();

        var main = particleSystem.main;
        main.startColor = bubbleBurstColors[index];

        var col = particleSystem.colorOverLifetime;
        col.color = bubbleBurstGradient[index];
    }

    private void ShowFadeEffect(Action onComplete)
    {
        // Fades the overlay in, waits fadeOutDelay, fades out, and only then calls onComplete.
        LeanTween.alpha(fadeSpriteObj, 1, fadeInDuration).setOnComplete(() =>
        {
            LeanTween.alpha(fadeSpriteObj, 0, fadeOutDuration).setOnComplete(()=> {
                onComplete();
            }).setDelay(fadeOutDelay);
        });
    }
}
