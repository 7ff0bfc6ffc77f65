namespace Tutorial
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Creates the bubble board.
    /// </summary>
    [Serializable]
    internal class BoardController
    {
        #region Public variables
        #pragma warning disable 0649
        /// <summary>
        /// The particle color life time.
        /// </summary>
        [Header("Predefine Objects")]
        [SerializeField] Gradient[] particleColorLifeTime;

        /// <summary>
        /// The particle glow color.
        /// </summary>
        [SerializeField] Color[] particleGlowColor;

        /// <summary>
        /// The bubbles.
        /// </summary>
        [SerializeField] Bubble[] bubbles;

        /// <summary>
        /// The particles.
        /// </summary>
        [SerializeField] GameObject[] particles;

        /// <summary>
        /// The initial position.
        /// </summary>
        [SerializeField] Vector3 initialPosition;

        /// <summary>
        /// The drop position.
        /// </summary>
        [SerializeField] Vector3 dropPosition;

        /// <summary>
        /// The bubble board.
        /// </summary>
        [Header("Bubble Board")]
        [SerializeField] GameObject bubbleBoardObj;

        /// <summary>
        /// The particles parent.
        /// </summary>
        [SerializeField] GameObject particlesParent;

        /// <summary>
        /// The drop bubble parent.
        /// </summary>
        [SerializeField] Transform dropBubbleParent;

        /// <summary>
        /// The drop particle parent.
        /// </summary>
        [SerializeField] Transform dropParticleParent;

        /// <summary>
        /// The shoot bubble.
        /// </summary>
        [Header("Shoot Bubble")]
        [SerializeField] Bubble shootBubble;

        /// <summary>
        /// The bubble to shoot particle.
        /// </summary>
        [SerializeField] GameObject bubbleToShootParticle;

        /// <summary>
        /// The bomb particle.
        /// </summary>
        [SerializeField] GameObject bombParticle;
        #pragma warning restore 0649
        #endregion

        #region Fields

        /// <summary>
        /// The burst bubbles.
        /// </summary>
        List<Bubble> burstBubbles;

        /// <summary>
        /// The drop bubbles.
        /// </summary>
        List<Bubble> dropBubbles;

        /// <summary>
        /// The calling object.
        /// </summary>
        GameObject callingObj;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the rescue bird position.
        /// </summary>
        /// <value>The rescue bird position.</value>
        public Transform RescueBirdPosition { get; set; }
        #endregion

        /// <summary>
        /// Initialize the specified callingObj.
        /// </summary>
        /// <param name="callingObj">Calling object.</param>
        public void Initialize(GameObject callingObj)
        {
            this.callingObj = callingObj;
        }

        /// <summary>
        /// Setups the bubble board.
        /// </summary>
        /// <param name="bubbleBoard">Bubble board.</param>
        /// <param name="burstBubbleIndex">Burst bubble index.</param>
        /// <param name="dropBubblesIndex">Drop bubbles index.</param>
        public void SetupBubbleBoard(int[] bubbleBoard, int[] burstBubbleIndex, int[] dropBubblesIndex)
        {
            // Both lists are rebuilt on every setup, so bubbles picked for an earlier board are
            // not carried over.
            burstBubbles = new List<Bubble>();
            dropBubbles = new List<Bubble>();
            for (int i = 0; i < bubbleBoard.Length; i++)
            {
                int bubbleId = bubbleBoard[i];
                if (bubbleId == 0)
                {
                    // A zero id ends the whole setup, not just this slot: every later slot keeps
                    // its previous state, so zeros belong only at the tail of the layout.
                    return;
                }
                if (bubbleId > 100)
                {
                    // Ids above 100 mark the rescue bird slot; if several appear, the last one
                    // wins, and if none appear, the property keeps its previous value.
                    RescueBirdPosition = bubbles[i].transform;
                }

                // The world position is saved before recoloring and written back afterwards, so
                // the bubble stays where it sits in the scene whatever SetBubbleColor does to it.
                Vector3 position = bubbles[i].transform.position;
                bubbles[i].SetBubbleColor(bubbleId, false);
                particles[i].SetActive(false);
                bubbles[i].gameObject.SetActive(true);
                bubbles[i].transform.position = position;

                // One index can be in both the burst list and the drop list; it is then added to
                // both and also reparented under the drop parent.
                if (IsBurstListContain(i, burstBubbleIndex))
                {
                    particles[i].gameObject.SetActive(true);
                    // Bubble ids start at 1 while the color arrays start at 0, hence the minus
                    // one.
                    UpdatePaticleColor(particles[i].transform.GetChild(0), bubbles[i].ID - 1);
                    burstBubbles.Add(bubbles[i]);
                }
                if (IsBurstListContain(i, dropBubblesIndex))
                {
                    particles[i].gameObject.SetActive(true);
                    UpdatePaticleColor(particles[i].transform.GetChild(0), bubbles[i].ID - 1);
                    dropBubbles.Add(bubbles[i]);

                    // Reparenting with worldPositionStays true keeps these bubbles in place, so a
                    // later move of the drop parent carries them all down together.
                    particles[i].transform.SetParent(dropParticleParent, true);
                    bubbles[i].transform.SetParent(dropBubbleParent, true);
                }
                else
                {
                    // A slot that dropped on an earlier board goes back under the board.
                    particles[i].transform.SetParent(particlesParent.transform, true);
                    bubbles[i].transform.SetParent(bubbleBoardObj.transform, true);
                }
            }
        }

        /// <summary>
        /// Determines if is burst list contain the specified index burstBubbleIndex.
        /// </summary>
        /// <returns><c>true</c> if is burst list contain the specified index burstBubbleIndex; otherwise, <c>false</c>.</returns>
        /// <param name="index">Index.</param>
        /// <param name="burstBubbleIndex">Burst bubble index.</param>
        public bool IsBurstListContain(int index, int[] burstBubbleIndex)
        {
            // This is a linear scan, so a null array throws here, and an empty array means no
            // match.
            for (int i = 0; i < burstBubbleIndex.Length; i++)
            {
                if (index == burstBubbleIndex[i])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the paticle colorIndex.
        /// </summary>
        /// <param name="particle">Particle.</param>
        /// <param name="colorIndex">Color index.</param>
        public void UpdatePaticleColor(Transform particle, int colorIndex)
        {
            ParticleSystem particleSystem = particle.GetComponent<ParticleSystem>();
            SpriteRenderer spriteRenderer = particle.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
            ParticleSystem.MainModule mainModule = particleSystem.main;
            ParticleSystem.ColorOverLifetimeModule particleColor = particleSystem.colorOverLifetime;
            // Index 9 keeps its own entry, indices 6 to 8 and anything above 9 all share entry 6,
            // and 0 to 5 map to themselves. So 3 stays 3, 8 becomes 6, and 12 becomes 6. Both
            // color arrays must therefore have at least 10 entries, and a negative index throws.
            colorIndex = colorIndex == 9 ? 9 : colorIndex > 5 ? 6 : colorIndex;
            particleColor.color = particleColorLifeTime[colorIndex];
            spriteRenderer.color = particleGlowColor[colorIndex];
        }

        /// <summary>
        /// Setups the shoot bubble.
        /// </summary>
        /// <param name="shootBubbleId">Shoot bubble identifier.</param>
        public void SetupShootBubble(int shootBubbleId)
        {
            shootBubble.SetBubbleColor(shootBubbleId, false);
            // The MAGIC and SNAKE ids take fixed color indices 4 and 9, and every other shot uses its
            // bubble id minus one, just like a board bubble.
            UpdatePaticleColor(
                bubbleToShootParticle.transform, 
                shootBubbleId == BubbleIds.MAGIC ? 4 : shootBubbleId == BubbleIds.SNAKE ? 9 : shootBubble.ID - 1);
        }

        /// <summary>
        /// Shows the bubble board.
        /// </summary>
        public void ShowBubbleBoard()
        {
            bubbleBoardObj.SetActive(true);
        }

        /// <summary>
        /// Shows the vine tutorial.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void ShowVineTutorial(Action callback)
        {
            int index = 0;
            ShootBubbleBurst();
            // Each burst bubble gets its position in the list as its snake index, so list order,
            // which is board order, decides the sequence.
            foreach (Bubble bubble in burstBubbles)
            {
                bubble.SetSnake(index, 5);
                index++;
            }
            // The delays chain: burst at 1.6 s, drop 0.16 s later, and the callback 0.5 s after
            // that, which matches the 0.5 s drop tween. All of these calls are tied to callingObj,
            // so Initialize must run first.
            LeanTween.delayedCall(callingObj, 1.6f, () => 
            {
                BubbleBurst();
                LeanTween.delayedCall(callingObj, 0.16f, () => 
                {
                    DropBubble();
                    LeanTween.delayedCall(callingObj, 0.5f, () => 
                    {
                        callback();
                    });
                });
            });
        }

        /// <summary>
        /// Shows the fireball tutorial.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="callback">Callback.</param>
        public void ShowFireballTutorial(int index, Action callback)
        {
            // Fire is applied from the end of the list backwards, one bubble per call. Callers
            // pass index 0 up to Count minus 1, and the sequence only finishes on the last index.
            burstBubbles[burstBubbles.Count - 1 - index].SetFire(index);
            if (index == burstBubbles.Count - 1)
            {
                LeanTween.delayedCall(callingObj, 2.0f, () => 
                {
                    BubbleBurst();
                    LeanTween.delayedCall(callingObj, 0.16f, () => 
                    {
                        DropBubble();
                        LeanTween.delayedCall(callingObj, 0.5f, () => 
                        {
                            callback();
                        });
                    });
                });
            }
        }

        /// <summary>
        /// Shows the normal tutorial.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void ShowNormalTutorial(Action callback)
        {
            BubbleBurst();
            ShootBubbleBurst();
            // With nothing to drop, the callback runs at once, in the same frame.
            if (dropBubbles.Count > 0)
            {
                LeanTween.delayedCall(callingObj, 0.16f, () => 
                {
                    DropBubble();
                    LeanTween.delayedCall(callingObj, 0.5f, () => 
                    {
                        callback();
                    });
                });
            }
            else
            {
                callback();
            }
        }

        /// <summary>
        /// Shoots the bubble burst.
        /// </summary>
        void ShootBubbleBurst()
        {
            shootBubble.gameObject.SetActive(false);
            ShowShootBubbleEffect();
        }

        /// <summary>
        /// Bubbles the burst.
        /// </summary>
        void BubbleBurst()
        {
            for (int i = 0; i < burstBubbles.Count; i++)
            {
                burstBubbles[i].gameObject.SetActive(false);
            }
            // A single parent enables every particle parked under it; only those prepared during
            // setup are active, and the drop particles were moved out from under it.
            particlesParent.SetActive(true);
        }

        /// <summary>
        /// Drops the bubble.
        /// </summary>
        void DropBubble()
        {
            LeanTween.moveLocal(dropBubbleParent.gameObject, dropPosition, 0.5f).setOnComplete(() => 
            {
                // The particles were left behind when only the bubbles moved, so they are snapped
                // to where the bubbles landed before the bubbles are hidden.
                dropParticleParent.position = dropBubbleParent.position;
                for (int i = 0; i < dropBubbles.Count; i++)
                {
                    dropBubbles[i].gameObject.SetActive(false);
                }
                dropParticleParent.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Shows the shoot bubble effect.
        /// </summary>
        void ShowShootBubbleEffect()
        {
            // Both effects are turned off before moving them so they restart on the next
            // activation. Ids other than 1 to 7, MAGIC, SNAKE and BOMB show no effect.
            bubbleToShootParticle.SetActive(false);
            bombParticle.SetActive(false);
            bubbleToShootParticle.transform.position = shootBubble.transform.position;
            bombParticle.transform.position = shootBubble.transform.position;
            int value = shootBubble.ID;
            if ((value >= 1 && value <= 7) || value == BubbleIds.MAGIC || value == BubbleIds.SNAKE)
            {
                bubbleToShootParticle.SetActive(true);
            }
            else if (value == BubbleIds.BOMB)
            {
                bombParticle.SetActive(true);
            }
        }

        /// <summary>
        /// Resets the objects.
        /// </summary>
        public void ResetObjects()
        {
            foreach (Bubble bubble in burstBubbles)
            {
                Transform t = bubble.transform;
                for (int j = 0; j < t.childCount; j++)
                {
                    t.GetChild(j).gameObject.SetActive(true);
                }
                // The 0.65 scale and the reactivated children undo whatever the burst effects
                // changed on these bubbles.
                t.localScale = Vector3.one * 0.65f;
                if (bubble.ShowingPower != null)
                    bubble.ShowingPower.SetActive(false);
                bubble.gameObject.SetActive(true);
            }
            foreach (Bubble bubble in dropBubbles)
            {
                bubble.gameObject.SetActive(true);
            }
            // Both parents go back to the same local start position, which assumes they share a
            // parent space.
            dropBubbleParent.localPosition = dropParticleParent.localPosition = initialPosition;
            shootBubble.gameObject.SetActive(true);
        }
    }
}
