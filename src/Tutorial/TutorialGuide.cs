/*
 * Runs one tutorial popup for a given TutorialType: a guide character slides in, and a speech
 * bubble steps through localized messages on each overlay tap. For board types, the bubble then
 * grows and a looping board demo plays. Show must be called first, since it builds the board, the
 * messages and the overlay, registers the animator's end event, and then calls StartTutorial. The
 * demo loops because every path out of ShowTutorialEffect ends in RestartTutorial, which fades,
 * resets the board and fires the animator's start trigger again. The loop ends only through
 * StopTutorial, which closes the bubble, moves the guide away, calls the close callback and
 * destroys this object's parent.
 */
using Welrinor;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial {
    public class TutorialGuide : MonoBehaviour {
        TutorialState tutorialState = TutorialState.Entry;
        TutorialType tutorialType;

        // Boost Bubble Fall Delays
        public const float FIREBALL_BURST_DELAY = 2f;
        public const float SNAKE_BURST_DELAY = 1.6f;
        public const float DROP_DELAY = 0.5f;
        public const float DROP_BURST_DELAY = 1f;

        // Speech bubble sizes
        private const float HEIGHT_TEXT_ONLY = 512;
        private const float HEIGHT_TEXT_TUTORIAL = 1440;

        // Animated Text Fields
        [SerializeField] RectTransform speechBubble = null;
        [SerializeField] AnimatedText animatedText = null;
        [SerializeField] BoardController boardController = null;
        /// <summary>
        /// Shared with AnimatedText by reference. Show sets it to -1 so that the first UpdateText
        /// call advances it to message 0.
        /// </summary>
        int txtIndex = 0;
        bool closeTutorial = false;

        // Tutorial View
        [Space]
        [SerializeField] GameObject animatedTutBox = null;
        [SerializeField] GameObject spriteBox = null;

        // Tutorial Model
        [Space]
        [SerializeField] Canon canon = null;

        // Arrows
        [SerializeField] TutorialArrowController tutorialArrowController = null;

        // Overlay
        [Header("Overlay")]
        [SerializeField] GameObject overlaybg = null;
        [SerializeField] GameObject pointingHand = null;
        [SerializeField] Image overlayImg = null;
        [SerializeField] Material boostMaterial = null;
        [SerializeField] Material swapMaterial = null;
        [SerializeField] Material normalMaterial = null;
        [SerializeField] WelrinorButtonInteractable hightlightButton = null;

        // Character Animation
        [Header("Tweening")]
        [SerializeField] Transform startPoint = null;
        [SerializeField] Transform endPoint = null;
        [SerializeField] float initialDelay = 0;
        
        [SerializeField] float entryDuration = 0;
        [SerializeField] GameObject animatedGuide = null;

        // Flying Bird
        [Header("Flying Bird")]
        [SerializeField] GameObject babyBirdItem = null;
        [SerializeField] string[] animationNames = null;
        [SerializeField] Transform birdInitialPosition = null;

        // Fade Effect
        [Header("Fade Effect")]
        [SerializeField] CanvasGroup fadeCanvasG = null;
        [SerializeField] float fadeInDelay = 0f;
        [SerializeField] float fadeInDuration = 0.3f;
        [SerializeField] float fadeOutDelay = 0.5f;
        [SerializeField] float fadeOutDuration = 0.5f;

        // Dragon Item
        [Header("Dragon Item")]
        [SerializeField] GameObject minionObj = null;
        [SerializeField] SkeletonAnimation spineAnimation = null;
        [SerializeField] Transform attackingPoint = null;

        // Animation End Action Events
        [Header("Tutorial Animations")]
        [SerializeField] Animator tutorialAnimCtrl = null;

        // Initialization
        enum TutorialState { Initialize, Entry, Information, AnimatedTutorial, Exit };

        List<Bubble> burstBubbles;
        List<Bubble> dropBubbles;

        /// <summary>
        /// The callback given to Show. SetupOverlay stores it, and CloseSpeechBubble calls it, if
        /// it is not null, once the bubble has closed.
        /// </summary>
        Action onTutorialEnd;

        /// <summary>
        /// The board and messages are built before StartTutorial, whose bubble-open callback shows
        /// the first message. The overlay tap handler is also registered before the bubble opens.
        /// The animation-end listener is added again on every call to Show.
        /// </summary>
        public void Show (TutorialType tutorialType, Action onClose = null) {
            this.tutorialType = tutorialType;
            txtIndex = -1;

            SetupBubbleBoard();
            SetupTutorialMessages();
            
            // The bubble starts at the text-only height and 840 wide. UpdateTutorial later grows
            // it to the tutorial height at 820 wide.
            speechBubble.sizeDelta = new Vector2(840, HEIGHT_TEXT_ONLY);

            SetupOverlay(onClose);
            tutorialAnimCtrl.GetComponent<AnimationEventListener>().onAnimationEnd.AddListener(ShowTutorialEffect);
            StartTutorial();
        }

        /// <summary>
        /// Picks a fixed 16-entry colour layout for each type, plus the bubble the canon shoots.
        /// The drop and burst lists hold indexes into that layout. Types without a case, such as
        /// SwapBubble and DragonPowers, log a warning and leave the board untouched.
        /// </summary>
        void SetupBubbleBoard () {
            int[] bubbleBoardColors = new int[0];
            int[] dropBubbleIndexes = new int[0];
            int[] burstBubbleIndexes = new int[0];

            int shootBubbleId = 0;

            bool setupBubbleBoard = true;
            switch (tutorialType) {
                case TutorialType.Aim:
                    bubbleBoardColors = new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1 };
                    dropBubbleIndexes = new int[] { 11, 12, 13, 14, 15 };
                    shootBubbleId = 1;
                    break;
                case TutorialType.RescueBird:
                    bubbleBoardColors = new int[] { 3, 3, 4, 4, 4, 3, 301, 3, 4, 4, 4, 3, 3, 4, 4, 4 };
                    dropBubbleIndexes = new int[] { 0, 1, 5, 6, 7, 11, 12 };
                    shootBubbleId = 3;
                    break;
                case TutorialType.ReboundShot:
                    bubbleBoardColors = new int[] { 1, 1, 1, 1, -1, 2, 2, 2, 2, 2, -1, -1, -1, -1, -1, -1 };
                    dropBubbleIndexes = new int[] { 0, 1, 2, 3 };
                    burstBubbleIndexes = new int[] { 5, 6, 7, 8, 9 };
                    shootBubbleId = 1;
                    break;
                case TutorialType.Bomb:
                    bubbleBoardColors = new int[] { 1, 3, 1, 4, 5, 2, 1, 3, 2, 6, 4, 3, 4, 1, 4, 5 };
                    dropBubbleIndexes = new int[] { 2, 3, 7, 8, 9, 12, 13, 14 };
                    // Shoot bubble ids above the colour range select the boost bubble for this demo,
                    // and they also tint the arrows and canon particles.
                    shootBubbleId = BubbleIds.BOMB;
                    break;
                case TutorialType.Magic:
                    bubbleBoardColors = new int[] { 1, 3, 1, 4, 5, 5, 5, 5, 2, 6, 4, 5, 5, 1, 4, 5 };
                    dropBubbleIndexes = new int[] { 5, 6, 7, 11, 12 };
                    shootBubbleId = BubbleIds.MAGIC;
                    break;
                case TutorialType.Fireball:
                    bubbleBoardColors = new int[] { 15, 3, 1, 3, 1, 2, 2, 13, 2, 3, 4, 5, 4, 1, 4, 5 };
                    dropBubbleIndexes = new int[] { 0, 6, 7, 13 };
                    burstBubbleIndexes = new int[] { 5, 11, 12 };
                    shootBubbleId = BubbleIds.FIREBALL;
                    break;
                case TutorialType.DragonLevel:
                    bubbleBoardColors = new int[] { 5, 6, 4, 3, 4, 3, 2, 3, 5, 301, 3, 3, 2, 1, 3, -1 };
                    dropBubbleIndexes = new int[] { 9, 10, 14 };
                    shootBubbleId = 3;
                    break;
                case TutorialType.Snake:
                    bubbleBoardColors = new int[] { 15, 3, 1, 3, 1, 2, 2, 13, 2, 3, 4, 5, 4, 1, 4, 5 };
                    dropBubbleIndexes = new int[] { 0, 6, 7, 13 };
                    burstBubbleIndexes = new int[] { 5, 11, 12 };
                    shootBubbleId = BubbleIds.SNAKE;
                    break;
                default:
                    Debug.LogWarning("Bubble Board is not needed");
                    bubbleBoardColors = new int[0];
                    dropBubbleIndexes = new int[0];
                        burstBubbleIndexes = new int[0];
                    shootBubbleId = 1;

                    setupBubbleBoard = false;
                    break;
            }

            // The controller is initialized with this object before the layout is applied. The
            // same shoot id then colours the aim dots and the canon particles.
            if(setupBubbleBoard) {
                // Bubble Board
                boardController.Initialize(gameObject);
                boardController.SetupBubbleBoard(bubbleBoardColors, dropBubbleIndexes, burstBubbleIndexes);

                // Shoot Bubble
                boardController.SetupShootBubble(shootBubbleId);
                tutorialArrowController.UpdateDotsColor(shootBubbleId);
                canon.UpdateParticleColor(shootBubbleId);
            }
        }

        /// <summary>
        /// Story tutorials get several messages, one per localization row. Boost tutorials get a
        /// single "name : details" line, which AnimatedText shows in full, at a fixed size, on the
        /// first call. A type without a case leaves the array empty.
        /// </summary>
        void SetupTutorialMessages () {
            string[] messages = new string[0];

            switch (tutorialType) {
                case TutorialType.Aim:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL1_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL1_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL1_3),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL1_4),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL1_5)
                    };
                    break;
                case TutorialType.RescueBird:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL2_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL2_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL2_3)
                    };
                    break;
                case TutorialType.SwapBubble:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL4_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL4_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL4_3)
                    };
                    break;
                case TutorialType.ReboundShot:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL5_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL5_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_LEVEL5_3)
                    };
                    break;
                case TutorialType.Bomb:
                    messages = new string[] {
                        TextStrings.Get(Google2u.Localization.rowIds.ID_BOMB) + " : " + TextStrings.Get(Google2u.Localization.rowIds.ID_BOMB_DETAILS)
                    };
                    break;
                case TutorialType.Magic:
                    messages = new string[] {
                        TextStrings.Get(Google2u.Localization.rowIds.ID_MAGIC) + " : " + TextStrings.Get(Google2u.Localization.rowIds.ID_MAGIC_DETAILS)
                    };
                    break;
                case TutorialType.DragonLevel:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_MINION_LEVEL_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_MINION_LEVEL_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_MINION_LEVEL_3),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_MINION_LEVEL_4),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_MINION_LEVEL_5)
                    };
                    break;
                case TutorialType.Fireball:
                    messages = new string[] {
                        TextStrings.Get(Google2u.Localization.rowIds.ID_FIREBALL) + " : " + TextStrings.Get(Google2u.Localization.rowIds.ID_FIREBALL_DETAILS)
                    };
                    break;
                case TutorialType.DragonPowers:
                    messages = new string[] {
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_BOSS_LEVEL_1),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_BOSS_LEVEL_2),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_BOSS_LEVEL_3),
                        TextStrings.Get(Google2u.Localization.rowIds.ID_TUTORIAL_BOSS_LEVEL_4)
                    };
                    break;
                case TutorialType.Snake:
                    messages = new string[]{
                        TextStrings.Get(Google2u.Localization.rowIds.ID_SNAKE) + " : " + TextStrings.Get(Google2u.Localization.rowIds.ID_SNAKE_DETAILS)
                    };
                    break;
            }

            // This object is passed as the owner of the text reveal tweens.
            animatedText.Initialize(messages, gameObject);
        }

        /// <summary>
        /// Every tap on the overlay image goes to UpdateTutorial through the image's own button.
        /// Boost types then switch to a highlighted booster button.
        /// </summary>
        void SetupOverlay (Action onTutorialEnd) {
            this.onTutorialEnd = onTutorialEnd;
            hightlightButton.gameObject.SetActive(false);
            pointingHand.SetActive(false);
            overlayImg.material = normalMaterial;
            
            var touchInterceptor = overlayImg.GetComponent<WelrinorButtonInteractable>();
            touchInterceptor.IsInteractable = true;
            touchInterceptor.AddOnClick(UpdateTutorial);

            switch (tutorialType) {
                case TutorialType.Bomb:
                    SetupBoostHighlight(BoostType.Bomb);
                break;
                case TutorialType.Magic:
                    SetupBoostHighlight(BoostType.Magic);
                break;
                case TutorialType.Fireball:
                    SetupBoostHighlight(BoostType.Fireball);
                break;
                case TutorialType.Snake:
                    SetupBoostHighlight(BoostType.Snake);
                break;
            }
        }

        /// <summary>
        /// Turning off raycasts on the overlay image stops overlay taps from reaching
        /// UpdateTutorial. The highlight button, placed over the unlocked booster, becomes the way
        /// out. Its click presses that boost, turns the waiting bubble into the boost bubble type
        /// and closes the tutorial.
        /// </summary>
        void SetupBoostHighlight(BoostType boostType) {
            overlayImg.raycastTarget = false;
            overlayImg.material = boostMaterial;
            overlaybg.GetComponent<RectTransform>().anchoredPosition = WelrinorSingletonScene<GameSceneController>.Instance.UnlockedBoosterPosition(boostType, overlaybg.transform);
            hightlightButton.gameObject.SetActive(true);
            hightlightButton.AddOnClick(() => {
                WelrinorSingletonSafe<BoostDialogUI>.Instance.BoostButtonPressed(boostType, transform);
                WelrinorSingletonScene<GameplayController>.Instance.ConvertWaitingToBoostBubble(boostType.GetBoostBubbleType());
                StopTutorial();
            });
        }

        /// <summary>
        /// Runs during the SwapBubble tutorial while its second message (index 1) is showing. It
        /// centres the overlay on the canon's world position and switches to the swap material.
        /// </summary>
        void SetupSwapArea() {
            // Pin the overlay center on the Canon
            var pos = (Vector2) WelrinorSingletonScene<GameplayController>.Instance.canon.transform.position;
            overlaybg.GetComponent<RectTransform>().anchoredPosition = pos;
            overlayImg.material = swapMaterial;
        }

        /// <summary>
        /// Runs when the SwapBubble tutorial reaches its last message. It shows the hand and, as in
        /// SetupBoostHighlight, stops the overlay image from taking taps, so the highlight button's
        /// swap check and close become the way on.
        /// </summary>
        void SetupSwapTouch() {
            pointingHand.SetActive(true);
            overlayImg.raycastTarget = false;
            hightlightButton.gameObject.SetActive(true);
            hightlightButton.AddOnClick(() => {
                WelrinorSingletonScene<GameplayController>.Instance.CheckSwap();
                StopTutorial();
            });
        }

        /// <summary>
        /// The first time the last message is reached, the demo opens: the bubble grows from 512 to
        /// 1440 high and the board animation starts, or the swap touch is enabled; a type with no
        /// board (DragonPowers) opens neither. closeTutorial
        /// then makes the next tap on the last message close everything.
        /// </summary>
        void UpdateTutorial () {
            if (animatedText.UpdateText(ref txtIndex)) {
                if (!closeTutorial) {
                    if (tutorialType != TutorialType.SwapBubble && tutorialType != TutorialType.DragonPowers) {
                        // This tween has no owner object and lasts 0.5 s. The board coroutine
                        // starts only after the bubble has reached full height.
                        LeanTween.value(HEIGHT_TEXT_ONLY, HEIGHT_TEXT_TUTORIAL, 0.5f)
                            .setOnStart(() => {
                                animatedTutBox.SetActive(true);
                            })
                            .setOnUpdate((float val) => {
                                speechBubble.sizeDelta = new Vector2(820, val);
                            }).setOnComplete(() => {
                                StartCoroutine(StartBubbleAnimation());
                            });
                    }else if (tutorialType == TutorialType.SwapBubble) {
                        SetupSwapTouch();
                    }
                    // This is set for DragonPowers too, which opens nothing, so its next tap on
                    // the last message closes the tutorial straight away.
                    closeTutorial = true;
                } else {
                    StopTutorial();
                }

            }else if (tutorialType == TutorialType.SwapBubble && txtIndex == 1) {
                // In SwapBubble, the tap that advances from message 0 to 1 returns false with
                // txtIndex 1 and lands here. A later tap that only completes the typing of message
                // 1 lands here again and reassigns the same position and material.
                SetupSwapArea();
            }
        }

        /// <summary>
        /// The guide moves linearly from startPoint to endPoint over entryDuration. Only then is
        /// the overlay shown and the bubble opened. The bubble's open callback makes the first
        /// UpdateTutorial call, which advances txtIndex from -1 to 0.
        /// </summary>
        public void StartTutorial () {
            closeTutorial = false;
            animatedGuide.transform.localPosition = startPoint.localPosition;
            LeanTween.moveLocal(animatedGuide, endPoint.localPosition, entryDuration).setEase(LeanTweenType.linear).setOnComplete(() => {
                overlaybg.SetActive(true);
                speechBubble.GetComponent<TweenMe>().Show(() => {
                    UpdateTutorial();
                });
            });
        }

        /// <summary>
        /// The public close path, used by the last tap and by the highlight button handlers.
        /// </summary>
        public void StopTutorial () {
            CloseSpeechBubble();
        }

        /// <summary>
        /// After the bubble's close animation, the guide leaves to startPoint mirrored on x in half
        /// the entry time. For example, a start of (-700, 50) exits at (700, 50). This object's
        /// parent is destroyed when that move ends. onTutorialEnd runs right after the move starts,
        /// before the destroy.
        /// </summary>
        void CloseSpeechBubble () {
            spriteBox.SetActive(false);
            speechBubble.GetComponent<TweenMe>().Close(() => {
                speechBubble.gameObject.SetActive(false);
                overlaybg.SetActive(false);

                Vector3 outPoint = new Vector3(-startPoint.localPosition.x, startPoint.localPosition.y, startPoint.localPosition.z);
                LeanTween.moveLocal(animatedGuide, outPoint, entryDuration / 2).setEase(LeanTweenType.linear).setOnComplete(() => {
                    Destroy(transform.parent.gameObject);
                });

                if (onTutorialEnd != null) {
                    onTutorialEnd();
                }
            });
        }

        /// <summary>
        /// Waits one frame before showing the board. It then waits 0.5 s before showing the canon's
        /// grandparent object (and the minion for DragonLevel), and 0.5 s more before starting the
        /// animator.
        /// </summary>
        IEnumerator StartBubbleAnimation () {
            yield return null;
            boardController.ShowBubbleBoard();

            // Show Shooting Point
            yield return new WaitForSeconds(0.5f);
            canon.transform.parent.parent.gameObject.SetActive(true);
            if (tutorialType == TutorialType.DragonLevel) {
                minionObj.SetActive(true);
            }

            // Start Animation
            yield return new WaitForSeconds(0.5f);
            // tutorialIndex selects the animator's demo: ReboundShot gets 1, Magic and RescueBird
            // get 2, DragonLevel gets 3, Fireball gets 4, and the rest get 0, for example Aim,
            // Bomb or Snake.
            tutorialAnimCtrl.SetInteger("tutorialIndex", tutorialType == TutorialType.ReboundShot ? 1 :
                tutorialType == TutorialType.Magic || tutorialType == TutorialType.RescueBird ? 2 :
                 tutorialType == TutorialType.DragonLevel ? 3 :
                  tutorialType == TutorialType.Fireball ? 4 : 0);
            tutorialAnimCtrl.SetTrigger("start");
        }

        /// <summary>
        /// Handler for the animator's end event, registered in Show. The index it reports is passed
        /// on only to the fireball demo. Snake and Fireball have their own board effects, and all
        /// other types play the normal effect, after which RescueBird and DragonLevel add the bird
        /// flight. Every branch ends by calling RestartTutorial.
        /// </summary>
        void ShowTutorialEffect (int animationIndex) {
            if (tutorialType == TutorialType.Snake) {
                boardController.ShowVineTutorial(RestartTutorial);
            } else if (tutorialType == TutorialType.Fireball) {
                boardController.ShowFireballTutorial(animationIndex, RestartTutorial);
            } else {
                boardController.ShowNormalTutorial(() => {
                    if (tutorialType == TutorialType.RescueBird || tutorialType == TutorialType.DragonLevel) {
                        FlyAwayBird(birdInitialPosition.position);
                    } else {
                        RestartTutorial();
                    }
                });
            }
        }

        /// <summary>
        /// While the fade covers the screen, the board objects are reset and the spine character
        /// goes back to its looping Idle clip. AnimationState is checked for null before use. The
        /// start trigger fires only after the fade has cleared.
        /// </summary>
        void RestartTutorial () {
            ShowFadeEffect(() => {
                boardController.ResetObjects();
                if (spineAnimation.AnimationState != null) {
                    spineAnimation.AnimationState.SetAnimation(0, "Idle", true);
                }
            }, () => {
                tutorialAnimCtrl.SetTrigger("start");
            });
        }

        void FlyAwayBird (Vector3 startPosition) {
            babyBirdItem.transform.position = boardController.RescueBirdPosition.position;
            Vector2 finalPoint;
            Vector2 backMovePoint = Vector2.zero;

            Vector2 flyingPoint = Vector2.zero;

            // finalPoint is the world position of the screen's right edge at half height, moved 2
            // units further right. The bird's final flight ends there.
            finalPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2f));
            finalPoint = finalPoint + Vector2.right * 2f;

            if (tutorialType == TutorialType.DragonLevel) {
                flyingPoint = new Vector2(attackingPoint.position.x, attackingPoint.position.y);
            } else {
                // Vector2.down and -Vector2.up are equal, so the bend offset points down in two of
                // three picks and is zero in the third, scaled by 1 to 2 units.
                backMovePoint = WelrinorRandom.pickRandom(Vector2.down, -Vector2.up, Vector2.zero) * UnityEngine.Random.Range(1f, 2f);
                flyingPoint = finalPoint;
            }

            babyBirdItem.SetActive(true);
            FlyMe(flyingPoint, 1.2f, 0f, backMovePoint, LeanTweenType.linear, onComplete: () => {
                // For DragonLevel, the bird reaches attackingPoint and plays Attack. The spine
                // character switches to Lose after 0.95 s, and at 1.2 s the bird flies off to
                // finalPoint before the demo restarts.
                if (tutorialType == TutorialType.DragonLevel) {
                    babyBirdItem.GetComponent<Animator>().SetTrigger("Attack");

                    LeanTween.delayedCall(gameObject, 0.95f, () => {
                        spineAnimation.AnimationState.SetAnimation(0, "Lose", false);
                    });

                    LeanTween.delayedCall(gameObject, 1.2f, () => {
                          FlyMe(finalPoint, 1f, 0f, Vector2.zero, LeanTweenType.linear, onComplete: () => {
                            RestartTutorial();
                        });
                    });
                }else {
                    // The bird is hidden at once, while RestartTutorial's fade is only starting.
                    RestartTutorial();
                    babyBirdItem.SetActive(false);
                }
            });
        }

        /// <summary>
        /// Builds one Bezier segment from the bird's current position to destination, with
        /// destination and destination + manipulate as the other two points, so a zero manipulate
        /// adds no bend. It returns delay plus flyTime, for example 0 + 1.2 = 1.2 s, and the
        /// callers here discard that value.
        /// </summary>
        float FlyMe (Vector2 destination, float flyTime, float delay, Vector2 manipulate, LeanTweenType leanTweenType=LeanTweenType.linear, AnimationCurve curve=null, Action onComplete=null) {
            LTBezierPath path = new LTBezierPath(new Vector3[] {
                babyBirdItem.transform.position,
                destination,
                destination + manipulate,
                destination
            });

            LTDescr descr = LeanTween.move(babyBirdItem, path, flyTime).setDelay(delay).setOvershoot(0.3f).setOnComplete(onComplete);
            // A custom curve is used only when the animationCurve ease is chosen and a curve is
            // given. Otherwise, the ease type is applied directly.
            if (leanTweenType == LeanTweenType.animationCurve && curve != null) {
                descr.setEase(curve);
            } else {
                descr.setEase(leanTweenType);
            }

            return delay + flyTime;
        }

        /// <summary>
        /// Fades the canvas group to opaque, runs fadeIn while the screen is covered, then fades
        /// back to clear and runs fadeOut. With the default fields, this is a 0 s delay and 0.3 s
        /// fade in, then a 0.5 s delay and 0.5 s fade out, so fadeOut runs about 1.3 s after the
        /// call.
        /// </summary>
        void ShowFadeEffect (Action fadeIn, Action fadeOut) {
            LeanTween.alphaCanvas(fadeCanvasG, 1, fadeInDuration).setOnComplete(() => {
                fadeIn();
                LeanTween.alphaCanvas(fadeCanvasG, 0, fadeOutDuration).setOnComplete(() => {
                    fadeOut();
                }).setDelay(fadeOutDelay);
            }).setDelay(fadeInDelay);
        }
    }
}
