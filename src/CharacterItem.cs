/*
 * Drives the player character's Spine animations and sounds through the IGameplayAnim callbacks.
 * PlayAnim sets a clip on track 0 and AddAnim queues one there. SpineAnimationState_Complete then
 * picks the next clip: most one-shot reactions go through AnimationCheck back to idle while play
 * continues, or to a win or crying sequence once the game has ended. A power-up clip locks
 * PlayAnim until it completes. Spine events inside that clip spawn the boost bubble at a bone
 * follower and then tween it to the cannon. isWin keeps later game-over and aim calls from
 * replacing the victory pose.
 */
using Spine.Unity;
using UnityEngine;
using Welrinor;

public class CharacterItem : MonoBehaviour, IGameplayAnim {
	[SerializeField] SkeletonAnimation spineAnimation;
	[SerializeField] WelrinorAudioSource audioSource;
	public SkeletonAnimation handSpineAnimator;
	public CharacterTheme me;
	Spine.AnimationState spineAnimationState;

	public bool moveMe;
	public Vector3 startPosition = Vector3.zero;
	public Vector3 endPosition = Vector3.zero;
	/// <summary>
	/// How long the entry move lasts; for a character that doesn't move, it is the delay before the
	/// entry clip plays.
	/// </summary>
	[SerializeField] float TOTAL_MOVE_TIME = 1.9f;
	[SerializeField] GameObject aimEffect;

	[Space, Header("Power Up Animation")]
	[SerializeField] bool usePowerUpAnimation = false;

	[SerializeField] 
	Spine.Unity.BoneFollower powerupPlace;
	[SerializeField, Spine.Unity.SpineBone(dataField = "skeletonRenderer")] 
	string powerupBone = string.Empty;
	/// <summary>
	/// Passed with the spawned bubble to GameplayController.SetBoostBubble.
	/// </summary>
	[SerializeField] int powerUpZorder = 11;

	public Vector3 rewardReceiveOffset;

	/// <summary>
	/// Spine event names from the power-up clip that trigger SpawnPowerUp and ThrowPowerUp.
	/// </summary>
	[SerializeField, Spine.Unity.SpineEvent()] string spawnPowerUpEvent = string.Empty;
	[SerializeField, Spine.Unity.SpineEvent()] string throwPowerUpEvent = string.Empty;

	/// <summary>
	/// While true, PlayAnim ignores every request; it is cleared when a power-up clip completes.
	/// </summary>
	bool isPlayingPowerUpAnimation = false;

	void Awake()
	{
		if (moveMe)
		{
			transform.localPosition = startPosition;
		}
		// The character starts hidden; on the normal entry path GameStarting activates it.
		gameObject.SetActive(false);
	}

	void Start()
	{
		SetAnimationState();
	}

	protected void OnDestroy()
	{
		if (this != null)
		{
			if (spineAnimationState != null)
			{
				// Unhooks the handlers that SetAnimationState added, and the LeanTween.cancel
				// below drops any pending delayed calls on this object.
				spineAnimationState.Complete -= SpineAnimationState_Complete;
				spineAnimationState.Event -= SpineAnimationState_Event;
			}
		}
		LeanTween.cancel(gameObject);
	}

	/// <summary>
	/// Normal is an explicit interface implementation, so it can only be reached through an
	/// IGameplayAnim cast.
	/// </summary>
	void PlayNormal()
	{
		if (this != null)
			((IGameplayAnim)this).Normal();
	}

	void Update()
	{
	}

	/// <summary>
	/// When Coin_Collect completes, the Complete handler switches to the first win clip, looping.
	/// </summary>
	public void PlayRewardAnimation()
	{
		PlayAnim("Coin_Anticipate");
		AddAnim("Coin_Collect");
	}

	public void PlayAimAnimation(){
		PlayAnim (AnimName.PlayerAnimation.Aim, true);
	}

	#region IGameplayAnim Implementation

	void IGameplayAnim.GameStarting()
	{
		// On a second witch attack the character jumps straight to endPosition and idles, skipping
		// the entry move and the entry clip.
		if (LevelSelectController.IsSecondWitchAttack)
		{
			transform.localPosition = endPosition;
			PlayNormal();
			return;
		}
		gameObject.SetActive(true);
		if (moveMe)
		{
			// A moving character idles once it reaches endPosition; a fixed one plays the entry
			// clip after TOTAL_MOVE_TIME, and that clip's completion leads back to idle.
			LeanTween.moveLocal(gameObject, endPosition, TOTAL_MOVE_TIME).setOnComplete(PlayNormal);
		}
		else
		{
			LeanTween.delayedCall(gameObject, TOTAL_MOVE_TIME, () => { PlayAnim(AnimName.PlayerAnimation.Entry); });
		}
	}

	/// <summary>
	/// While a throw is flagged and remainBubbleShoot + 2 is at least 1, adds frame time until it
	/// exceeds throwDuration, then idles and clears the flag.
	/// </summary>
	private void FixingThrowAnimation()
	{
		if (isThrow == false)
			return;
		if (Welrinor.WelrinorSingletonScene<GameplayController>.Instance.remainBubbleShoot + 2 < 1) {
			return;
		}
		if (throwTime < throwDuration) {
			throwTime += Time.deltaTime;
		}else if (throwTime > throwDuration)
		{
			PlayNormal();
			isThrow = false;
		}
	}

	private float throwTime = 0 , throwDuration = 1.5f;//time for trow animation to be played before stop
	private bool isThrow = false;
	bool isFinal = false;
	void IGameplayAnim.Throw()
	{
		// The tensed shoot clip is used under tension; when either shoot clip completes,
		// AnimationCheck runs.
		PlayAnim(Welrinor.WelrinorSingletonScene<GameplayAnimReporter>.Instance.IsTension ? AnimName.PlayerAnimation.ShootTensed : AnimName.PlayerAnimation.Shoot);
		isThrow = true;
		
	}

	void IGameplayAnim.BirdLanded(bool final)
	{
		// AnimationCheck reads this after the game ends to choose between Win and crying.
		isFinal = final;
	}

	void IGameplayAnim.Normal()
	{
		audioSource.Stop();
		// Under tension the tensed idle is chosen; otherwise getRandomWeightageBool(80) picks
		// Idle[0] or Idle[1]. Idle[1] loops, so Spine fires Complete at the end of each loop and
		// AnimationCheck runs the pick again.
		string	normalAnimation = Welrinor.WelrinorSingletonScene<GameplayAnimReporter>.Instance.IsTension ? AnimName.PlayerAnimation.IdleTensed : Welrinor.WelrinorRandom.getRandomWeightageBool(80) ? AnimName.PlayerAnimation.Idle[0] : AnimName.PlayerAnimation.Idle[1];
		string currentAnimation = GetCurrentAnimation();

		// Returning here stops a looping idle from restarting when it is already playing.
		if (currentAnimation == normalAnimation)
			return;
		PlayAnim(normalAnimation, true);
	}

	void IGameplayAnim.Win()
	{
		// Does nothing while the boss reward is eligible or after a win has already played.
		if (WelrinorSingleton<UnlockManager>.Instance.IsEligible_ForBossReward())
			return;
		if (isWin == true)
			return;
		audioSource.Stop();
		isWin = true;
		isThrow = false;
		// Characters 1 and 2 get a random win clip and the others get the first one; character 1
		// also plays at 0.8 speed.
		string winAnimation = (me == CharacterTheme.PlrCharacter_1 || me == CharacterTheme.PlrCharacter_2)
			? Welrinor.WelrinorRandom.pickRandom(AnimName.PlayerAnimation.Win)
			: AnimName.PlayerAnimation.Win[0];
		PlayAnim(winAnimation, true, me == CharacterTheme.PlrCharacter_1 ? 0.8f : 1f);
		audioSource.Play (WelrinorRandom.pickRandom (WelrinorSingletonSafe<BaseManager>.Instance.ingameEffect.victory));
	}

	void IGameplayAnim.WinOver()
	{
		
	}

	void IGameplayAnim.Lose()
	{
		isThrow = false;
		audioSource.Stop();
		PlayAnim(AnimName.PlayerAnimation.Continue, true);
	}

	void IGameplayAnim.Continue()
	{
		PlayNormal();
	}

	bool isWin;

	void IGameplayAnim.GameOver()
	{
		// After a win, game over plays neither sound nor crying.
		if (isWin)
			return;
		audioSource.Stop();
		audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.ingameEffect.gameOver, 0.6f);
		LeanTween.delayedCall(gameObject, 1, ()=>
		{
			// Unity's overloaded null check catches the case where the object was destroyed during
			// the one-second delay.
			if (this != null)
			{
				PlayAnim("Transition_Crying");
				AddAnim("Crying", true);
			}
		});
	}

	void IGameplayAnim.Aim()
	{
		if (isWin)
			return;
		audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.aim, 0.75f, true);
		PlayAnim(AnimName.PlayerAnimation.Aim, true);
	}

	void IGameplayAnim.Special(SpecialState specialState)
	{
		// Any state not listed here leaves the current animation as it is.
		switch (specialState)
		{
			case SpecialState.BirdRescued:
				PlayAnim("Happy-PenguinRescued");
				audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.birdRescured);
				break;
			case SpecialState.EnemyHit:
				PlayAnim("Happy_Enemy_Hit");
				break;
			case SpecialState.Combo:
				PlayAnim("Happy_Bubble_Combo");
				break;
			case SpecialState.BubbleHit:
				PlayAnim("Happy_Bubble_Hit");
				audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.bubbleHit, 0.5f);
				break;
			case SpecialState.BubbleMiss:
				PlayAnim("Sad_Bubble_Miss");
				audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxCharacter.bubbleMiss, 0.5f);
				break;
		}
	}

	#endregion

	#region Animation Playback

	void SetAnimationState()
	{
		spineAnimation.Initialize(false);
		spineAnimationState = spineAnimation.AnimationState;

		// Removing before adding keeps one subscription each, because PlayAnim can call this
		// method again if the state is still null.
		spineAnimationState.Complete -= SpineAnimationState_Complete;
		spineAnimationState.Complete += SpineAnimationState_Complete;

		spineAnimationState.Event -= SpineAnimationState_Event;
		spineAnimationState.Event += SpineAnimationState_Event;
	}

	void PlayAnim(string animName, bool loop = false, float timeScale = 1)
	{
		// During a power-up clip every request is dropped, including idle and reaction clips.
		if (isPlayingPowerUpAnimation)
		{
			return;
		}
		// Creates the state lazily in case PlayAnim runs before Start.
		if (spineAnimationState == null)
		{
			SetAnimationState();
		}

		// aimEffect is visible only while the aim clip is the one set.
		if (animName == AnimName.PlayerAnimation.Aim)
			aimEffect.SetActive(true);
		else
			aimEffect.SetActive(false);
		if (spineAnimationState != null && AnimCtrl.IsValidAnimation(spineAnimation, animName))
		{
			spineAnimationState.SetAnimation(0, animName, loop);
			// TimeScale belongs to the whole AnimationState, not just this clip, so a slowed clip
			// also slows anything queued after it.
			spineAnimationState.TimeScale = timeScale;
		}
		else
		{
			Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
		}
	}

	/// <summary>
	/// Unlike PlayAnim, this ignores the power-up lock and leaves aimEffect alone; the clip is
	/// queued after the current one on track 0, after the given delay.
	/// </summary>
	void AddAnim(string animName, bool loop = false, float timeScale = 1, float delay = 0)
	{
		if (spineAnimationState != null && AnimCtrl.IsValidAnimation(spineAnimation, animName))
		{
			spineAnimationState.AddAnimation(0, animName, loop, delay);
			spineAnimationState.TimeScale = timeScale;
		}
		else
		{
			Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
		}
	}

	private void SpineAnimationState_Complete(Spine.TrackEntry trackEntry)
	{
		var currentAnim = trackEntry.animation.name;
		if (currentAnim == AnimName.PlayerAnimation.Entry || currentAnim == AnimName.PlayerAnimation.ShootTensed ||
		    currentAnim == AnimName.PlayerAnimation.EnemyHit || currentAnim == AnimName.PlayerAnimation.BubbleCombo ||
		    currentAnim == AnimName.PlayerAnimation.BubbleHit || currentAnim == AnimName.PlayerAnimation.BubbleMiss ||
		    currentAnim == AnimName.PlayerAnimation.Shoot)
		{
			AnimationCheck();
		}
		else if (trackEntry.animation.name == AnimName.PlayerAnimation.Idle[1])
		{
			AnimationCheck();
		}
		else if (trackEntry.animation.name == AnimName.PlayerAnimation.Powerup ||
		         trackEntry.animation.name == AnimName.PlayerAnimation.PickingPowerUp ||
		         trackEntry.animation.name == AnimName.PlayerAnimation.Powerup + "4")
		{
			isPlayingPowerUpAnimation = false;
			AnimationCheck();
		}
		else if (trackEntry.animation.name == "Coin_Collect")
		{
			PlayAnim(AnimName.PlayerAnimation.Win[0], true);
		}
	}

	void SpineAnimationState_Event(Spine.TrackEntry trackEntry, Spine.Event e)
	{
		// Events are matched by name against the serialized event strings.
		if (e.Data.Name == spawnPowerUpEvent)
		{
			SpawnPowerUp();
		}
		else if (e.Data.Name == throwPowerUpEvent)
		{
			ThrowPowerUp();
		}
	}

	SkeletonRenderer GetSkeletonRenderer()
	{
		return spineAnimation.GetComponent<SkeletonRenderer>();
	}

	string GetBoneName()
	{
		return powerupBone;
	}

	string GetCurrentAnimation()
	{
		// Reads the entry on track 0; Normal depends on a clip having been set there.
		return spineAnimation.state.GetCurrent(0).animation.name;
	}

	void AnimationCheck()
	{
		// While play continues the character idles; after the game ends, a final bird leads to Win
		// and any other case leads to crying, unless all birds were rescued on level 1.
		if (!Welrinor.WelrinorSingletonScene<GameplayController>.Instance.gameEnded)
			PlayNormal();
		else if (isFinal)
		{
			if (this != null)
				((IGameplayAnim)this).Win();
		}
		else{
			if(Welrinor.WelrinorSingletonScene<GameplayController>.Instance.allBirdRescued &&
				GlobalData.GetCurrentLevel() == 1){
				//no cry
			}else{
				PlayAnim("Transition_Crying");
				AddAnim("Crying", true);
			}
		}
	}

	#endregion

	#region Power-up Management

	public void SetPowerupAnim(float speed = 1f)
	{
		PlayAnim(AnimName.PlayerAnimation.Powerup, false, speed);
		// The lock is set after PlayAnim, so this call is not itself blocked.
		isPlayingPowerUpAnimation = true;
	}

	void SpawnPowerUp()
	{
		// Stops the position tween and turns the bone follower back on, so the power-up follows
		// the character's bone; its first child is then handed over as the boost bubble.
		powerupPlace.GetComponent<_TweenPosition>().enabled = false;
		powerupPlace.enabled = true;
		Welrinor.WelrinorSingletonScene<GameplayController>.Instance.SetBoostBubble(powerupPlace.transform.GetChild(0), powerUpZorder);
	}

	void ThrowPowerUp()
	{
		// Detaches the power-up from the bone and tweens it from where it is now toward the
		// cannon, calling BoostBubbleLoaded from the tween's completion callback.
		powerupPlace.enabled = false;
		_TweenPosition tweenPos = powerupPlace.GetComponent<_TweenPosition>();
		tweenPos.enabled = true;
		tweenPos.Tween(new System.Collections.Generic.List<Vector3> { powerupPlace.transform.position, Welrinor.WelrinorSingletonScene<GameplayController>.Instance.canon.transform.position }, false, 0.5f, 
			()=>Welrinor.WelrinorSingletonScene<GameplayController>.Instance.BoostBubbleLoaded()
		);
		// After 0.05 seconds, the loaded bubble, if there is one, gets UpdateRenderingOrder(2).
		LeanTween.delayedCall(gameObject,0.05f,()=>
		{
			if (Welrinor.WelrinorSingletonScene<GameplayController>.Instance._loadedBubble != null)
				Welrinor.WelrinorSingletonScene<GameplayController>.Instance._loadedBubble.UpdateRenderingOrder (2);
		});
	}

	#endregion
}
