/*
 * Drives one dragon enemy's Spine animations, sounds and effects through a match. It starts
 * hidden; GameStarting slides it from startPosition to endPosition while Entry loops, and Spine
 * events during entry pause the slide, play sounds, show smoke and fire, and convert bubbles. Once
 * entered, the gameplay callbacks switch between idle, hit, die, aim, angry and win animations,
 * all on track 0, and the Complete handler sends finished one-shot animations back to idle. The
 * isEntered and isAngry flags gate most calls, and a boss death can send a gem reward flying to
 * the selected character.
 */
using System.Collections;
using UnityEngine;
using Welrinor;
using Spine.Unity;
using Spine;

public class DragonItem : MonoBehaviour, IGameplayAnim
{
	/// <summary>
	/// Every theme yields zero, so a hit has no added delay.
	/// </summary>
	private float HitAnimDelay {
		get {
			switch (me) {
			case EnemyTheme.Boss:
				return 0;
			case EnemyTheme.MiniBoss:
				return 0;
			case EnemyTheme.Minion_Third:
				return 0;
			case EnemyTheme.Minion_Second:
				return 0;
			case EnemyTheme.Minion_First:
				return 0;
			}
			
			return 0;
		}
	}

	/// <summary>
	/// Seconds BirdLandedCor waits after the die animation starts before raising the boss death
	/// flag: 2 for Boss and MiniBoss, 0 otherwise.
	/// </summary>
	private float DieAnimDelay {
		get {
			switch (me) {
			case EnemyTheme.Boss:
				return 2;
			case EnemyTheme.MiniBoss:
				return 2;
			case EnemyTheme.Minion_Third:
				return 0;
			case EnemyTheme.Minion_Second:
				return 0;
			case EnemyTheme.Minion_First:
				return 0;
			}
			
			return 0;
		}
	}
	/// <summary>
	/// Extra gap before GameOver replays the win sound: minions wait 1.45 seconds after the clip
	/// ends, and bosses replay it right away.
	/// </summary>
	private float WinAudioDelay
	{
		get{
			switch(me)
			{
			case EnemyTheme.Boss:
				return 0;
			case EnemyTheme.MiniBoss:
				return 0;
			case EnemyTheme.Minion_Third:
				return 1.45f;
			case EnemyTheme.Minion_Second:
				return 1.45f;
			case EnemyTheme.Minion_First:
				return 1.45f;
			}
			
			return 0f;
		}
	}
	[SerializeField] private SkeletonAnimation spineAnimation;

	public EnemyTheme me;
	private Spine.AnimationState spineAnimationState;

	private bool isHit;
	private bool isEntered;
	private bool isDead;
	private bool isAngry;

	private float hitTime;

	public Vector3 startPosition = Vector3.zero;
	public Vector3 endPosition = Vector3.zero;

	private WelrinorAudioSource audioSource;

	/// <summary>
	/// Set in Start to the Entry animation length minus error.
	/// </summary>
	private float totalMoveTime = 1.9f;

	public float idleTimeScale;
	public float hitTimeScale;
	public float sadTimeScale;
	public float happyTimeScale;
	private float hitDuration = 1;
	private float error = 1;

	[SerializeField] private Transform dragonEffectPoint;
	[SerializeField] private GameObject rewardPrefab;
	[SerializeField] private Vector3 rewardSpawnOffset;
	[SerializeField] private float rewardReachTime;
	[SerializeField] AnimationCurve rewardCurve;

	private AnimName.EnemyAnimation enemyAnimation;
	private BaseManager.SFXEnemy enemyAudio;

	[SerializeField] GameObject dragonSmoke;
	[SerializeField] GameObject dragonFire;
	[SpineEvent] [SerializeField] string spineEvent1;
	[SpineEvent] [SerializeField] string spineEvent2;
	[SpineEvent] [SerializeField] string spineEvent3;
	[SpineEvent] [SerializeField] string spineEvent4;

	/// <summary>
	/// Entry walk state: moveMe turns on the lerp in Update, startTime is its origin and duration
	/// its length in seconds, and stopDuration is the pause at spineEvent1.
	/// </summary>
	bool moveMe;
	float startTime;
	float duration = 1.5f;
	float stopDuration = 0.34f;
	/// <summary>
	/// Makes the fire sound play once per smoke and fire sequence even if the fire event repeats;
	/// cleared by the smoke event and by HideEffect.
	/// </summary>
	bool playFireSound;
	
	void Awake()
	{
		// A zero startPosition counts as unset and leaves the scene position alone.
		if(startPosition != Vector3.zero)
			transform.localPosition = startPosition;

		audioSource = GetComponent<WelrinorAudioSource>();
		// Stays hidden until something else activates it; GameStarting does not.
		gameObject.SetActive(false);

		// Only Boss and MiniBoss get their own animation names and sounds; every other theme uses
		// the minion sets.
		if(me == EnemyTheme.Boss)
		{
			enemyAnimation = new AnimName.BossAnimation();
			enemyAudio = WelrinorSingletonSafe<BaseManager>.Instance.sfxBoss;
		}
		else if(me == EnemyTheme.MiniBoss)
		{
			enemyAnimation = new AnimName.MiniBossAnimation();
			enemyAudio = WelrinorSingletonSafe<BaseManager>.Instance.sfxMiniBoss;
		}
		else
		{
			enemyAnimation = new AnimName.MinionAnimation();
			enemyAudio = WelrinorSingletonSafe<BaseManager>.Instance.sfxMinions;	
		}
	}

	void Start()
	{
		totalMoveTime = spineAnimation.GetAnimationDuration(enemyAnimation.Entry) - error;
	}

	void Update()
	{
		if(moveMe)
		{
			// Clamping to duration makes the equality test below exact. For example, 2.0 seconds
			// after startTime, elapsed is 1.5, t is 1 and the dragon sits on endPosition.
			float elapsed = Mathf.Min(Time.time - startTime, duration);
			transform.localPosition = Vector3.Lerp(startPosition, endPosition, elapsed / duration);

			if ( elapsed == duration ) 
			{
				moveMe = false;
				// Entry ends only here, and that unlocks every non-Entry animation in PlayAnim.
				isEntered = true;		
				PlayNormal();
			}
		}
	}

	void FixingHitAnimation()
	{
		if(isHit == false)
			return;

		if(hitTime < hitDuration)
		{
			hitTime += Time.deltaTime;
		}
		else if(hitTime > hitDuration)
		{
			PlayNormal();
			isHit = false;
		}
	}

	void DragTheBodyOut()
	{
		// Tweens back to the walk's start; with DieAnimDelay this takes 2.2 seconds for bosses and
		// 0.2 for minions.
		LeanTween.moveLocal(gameObject, startPosition, DieAnimDelay + 0.2f);
	}

	protected void OnDestroy()
	{
		// Only the Complete handler is removed here. The tween cancel also drops pending delayed
		// calls tied to gameObject, such as the entry pause and the win sound replay.
		if(spineAnimationState != null)
		{
			spineAnimationState.Complete -= SpineAnimationState_Complete;
		}

		LeanTween.cancel(gameObject);
	}

	void IGameplayAnim.GameStarting()
	{
		// Entry can play before isEntered is set because PlayAnim lets only Entry through at that
		// stage.
		gameObject.transform.localPosition = startPosition;
		moveMe = true;
		startTime = Time.time;
		
		PlayAnim(enemyAnimation.Entry, true);
	}

	void PlayNormal()
	{
		// this != null uses Unity's overloaded check, so a destroyed component reached from a
		// tween or Spine callback does nothing.
		if(this != null && isEntered && !isAngry)
			((IGameplayAnim)this).Normal();
	}

	void IGameplayAnim.Throw()
	{
		
	}

	void IGameplayAnim.BirdLanded(bool final)
	{
		// A landing ends the angry lockout set by Special(AngryBoss) and restores touch input.
		if(isAngry && !GameplayController.Instance.IsGameTouchActive)
		{
			GameplayController.Instance.IsGameTouchActive = true;
			isAngry = false;
		}	
		StartCoroutine(BirdLandedCor(final));
	}

	IEnumerator BirdLandedCor(bool final)
	{
		if(final)
		{
			GameplayAnimReporter.Instance.SpecialAnim(SpecialState.EnemyHit);

			// In a dragon double-boss level the mini boss replays Entry once instead of dying.
			if(me == EnemyTheme.MiniBoss && GlobalData.IsDragonDoubleBossLevel(0))
			{
				PlayAnim(enemyAnimation.Entry, false, 1f);
			}
			else
			{
				PlayAnim(enemyAnimation.Die, false, hitTimeScale);
				audioSource.Play(enemyAudio.die);

				// Die_Ctd is queued to loop after Die when the name set defines one.
				if(!string.IsNullOrEmpty(enemyAnimation.Die_Ctd))
				{
					AddAnim(enemyAnimation.Die_Ctd, true);
				}
			}			
			// The controller flag is raised DieAnimDelay seconds later: after 2 seconds for bosses
			// and at once for minions.
			yield return new WaitForSeconds(DieAnimDelay);
			GameplayController.Instance.isBossDeathAnimationStart = true;
		}
		else
		{
			PlayAnim(enemyAnimation.Hit, false, hitTimeScale);
			GameplayAnimReporter.Instance.SpecialAnim(SpecialState.EnemyHit);
			audioSource.Play(enemyAudio.hit);
		}
		// SpineAnimationState_Complete reads this so that a dead dragon does not return to idle
		// after Hit.
		isDead = final;
	}

	void IGameplayAnim.Normal()
	{	
		if(isAngry)
			return;
		
		// If the main idle is already playing, it keeps running rather than restarting.
		var trackEntry = spineAnimation.state.GetCurrent(0);
		if(trackEntry.animation.name == enemyAnimation.Idle[0])
			return;
			
		audioSource.Stop();
		string idleAnim = enemyAnimation.Idle[0];

		// A weighted bool with weight 80 picks Idle[0], otherwise Idle[1]; the assignment above is
		// always overwritten.
		if(WelrinorRandom.getRandomWeightageBool(80))
			idleAnim = enemyAnimation.Idle[0];
		else
			idleAnim = enemyAnimation.Idle[1];

		if(idleAnim == enemyAnimation.Idle[1])
		{
			// Only minions play a sound with the alternate idle.
			if(me != EnemyTheme.Boss && me != EnemyTheme.MiniBoss)
			{
				audioSource.Play(WelrinorSingletonSafe<BaseManager>.Instance.sfxMinions.extra[3]);
			}
		}

		PlayAnim(idleAnim, true, idleTimeScale);
	}

	void IGameplayAnim.Win()
	{
		
	}
	
	void IGameplayAnim.WinOver()
	{
		
	}

	void IGameplayAnim.Lose()
	{
		PlayAnim(enemyAnimation.Continue, true, happyTimeScale);
		audioSource.Play(enemyAudio.gContinue);
	}

	void IGameplayAnim.Continue()
	{
		PlayNormal();
	}

	void IGameplayAnim.GameOver()
	{
		PlayAnim(enemyAnimation.Happy, true, happyTimeScale);
		audioSource.Play(enemyAudio.win);

		// Replays the win clip once, after it ends plus WinAudioDelay. For example, a 2 second
		// clip on a minion replays at 3.45 seconds.
		LeanTween.delayedCall(gameObject, enemyAudio.win.length + WinAudioDelay, () => 
		{		
			audioSource.Play(enemyAudio.win);
		});
	}

	void IGameplayAnim.Aim()
	{
		if(isAngry)
			return;

		PlayAnim(enemyAnimation.Aim, true, happyTimeScale);
	}

	void IGameplayAnim.Special(SpecialState specialState)
	{
		// Bubble reactions and anger are ignored during entry and while the dragon is already
		// angry.
		if(isAngry || isEntered == false)
			return;

		switch(specialState)
		{
		case SpecialState.BubbleHit:
		    PlayAnim(enemyAnimation.Bubble_Hit, false);
			break;
			
		case SpecialState.BubbleMiss:
			PlayAnim(enemyAnimation.Bubble_Miss, false);
			if(me == EnemyTheme.Boss || me == EnemyTheme.MiniBoss)
			{
				audioSource.Play(enemyAudio.happy);
			}
			break;
		
		case SpecialState.AngryBoss:
			// Touch stays off until BirdLanded sees the angry flag and restores it.
			isAngry = true;
			GameplayController.Instance.IsGameTouchActive = false;
			PlayAnim(enemyAnimation.Angry, false);
			break;
		}
	}
	
	void SetAnimationState()
	{
		spineAnimation.Initialize(false);
		spineAnimationState = spineAnimation.AnimationState;

		if(spineAnimationState != null)
		{
			// Removing before adding keeps repeated calls from registering the handlers twice.
			spineAnimationState.Complete -= SpineAnimationState_Complete;
			spineAnimationState.Complete += SpineAnimationState_Complete;
			spineAnimationState.Event -= SpineAnimationState_OnEvent;
			spineAnimationState.Event += SpineAnimationState_OnEvent;
		}
	}

	void PlayAnim(string animName, bool loop = false, float timeScale = 1)
	{	
		// The Spine state is set up lazily on the first animation request.
		if(spineAnimationState == null)
			SetAnimationState();
		
		// Smoke and fire are cleared on every request, even one rejected below, so those effects
		// last only as long as the animation whose events showed them.
		HideEffect();
		
		if(!isEntered && animName != enemyAnimation.Entry)
			return;

		if(spineAnimationState != null && spineAnimation.IsValidAnimation(animName))
		{		
			spineAnimationState.SetAnimation(0, animName, loop);
			// TimeScale belongs to the whole animation state, not to this track entry.
			spineAnimationState.TimeScale = timeScale;
		}
		else
		{
			Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
			// Falls back to a non-looping idle at scale 1. Before entry the fallback is itself
			// rejected by the isEntered check.
			PlayAnim(WelrinorRandom.getRandomWeightageBool(80) ? enemyAnimation.Idle[0] : enemyAnimation.Idle[1]);
		}
	}

	void AddAnim(string animName, bool loop = false, float timeScale = 1, float delay = 0)
	{	
		// Unlike PlayAnim, this does not set up the state, so an earlier PlayAnim must have run.
		if(spineAnimationState != null && spineAnimation.IsValidAnimation(animName))
		{		
			spineAnimationState.AddAnimation(0, animName, loop, delay);
			// Setting the state-wide TimeScale also changes the animation still playing, so
			// queuing Die_Ctd at the default 1 makes Die run at 1 instead of hitTimeScale.
			spineAnimationState.TimeScale = timeScale;
		}
		else
		{
			Debug.LogError(string.Format("Either Animation name {0} is not valid or spineAnimationState is null", animName));
		}
	}
	

	void SpineAnimationState_Complete(TrackEntry trackEntry)
	{
		// Sends one-shot reactions back to idle. Because Idle[1] loops, this fires at the end of
		// each loop, and PlayNormal picks the idle again every cycle.
		if(trackEntry.animation.name == enemyAnimation.Bubble_Hit || 
		   trackEntry.animation.name == enemyAnimation.Bubble_Miss || 
		   trackEntry.animation.name == enemyAnimation.Angry)
		{
			PlayNormal();
		}
		else if(trackEntry.animation.name == enemyAnimation.Hit)
		{
			if(isDead == false)
				PlayNormal();
		}
		else if(trackEntry.animation.name == enemyAnimation.Idle[1])
		{
			PlayNormal();
		}
		else if(trackEntry.animation.name == enemyAnimation.Die && me == EnemyTheme.Boss && UnlockManager.Instance.IsEligible_ForBossReward())
		{
			// Reward sequence: it rises 1.55 units and the character aims; after 0.9 seconds it
			// flies above the character, then the sound plays, gems are added, the reward
			// animation runs and the object is destroyed later.
			GameObject reward = (GameObject) GameObject.Instantiate(rewardPrefab, transform.position + rewardSpawnOffset, Quaternion.identity);
			CharacterItem character = LevelCharacterManager.Instance.selectedCharacter;
			reward.SetActive(true);		

			LeanTween.move(reward, reward.transform.position + new Vector3(0, 1.55f, 0), rewardReachTime).setOnComplete(()=> 
			{
				character.PlayAimAnimation();
				LeanTween.delayedCall(reward, 0.9f, ()=> 
				{
					LeanTween.move(reward, character.transform.position + new Vector3(-0.05f, 2.5f, 0), rewardReachTime).setOnComplete(()=> 
					{
						WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(WelrinorSingletonSafe<BaseManager>.Instance.sfxReward.coinAdded);
						LeanTween.delayedCall(character.me == CharacterTheme.PlrCharacter_3 ? 0.18f : 0.45f, ()=>
						{
							// The reward object is removed 0.18 or 0.45 seconds later, plus
							// rewardReachTime.
							GameObject.Destroy(reward, rewardReachTime);
						});
						ItemManager.Instance.AddGems(UnlockManager.Instance.Get_MainBossReward(), ReasonLabel.BossDefeated);
						character.PlayRewardAnimation();
					});
				});
			});
		}
	}

	void SpineAnimationState_OnEvent (TrackEntry trackEntry, Spine.Event e)
	{
		// spineEvent1 pauses the entry walk for stopDuration. Adding the pause length to startTime
		// resumes the lerp at the same progress: paused at 0.6 seconds elapsed, it resumes at 0.6
		// instead of jumping ahead 0.34.
		if(e.Data.Name == spineEvent1)
		{
			if(me == EnemyTheme.Boss)
			{
				audioSource.Play(enemyAudio.entry);
			}
			else
			{
				// Non-bosses pass 0.5f as the second argument.
				audioSource.Play(enemyAudio.entry, 0.5f);
			}

			moveMe = false;
			float pauseStart = Time.time;
			LeanTween.delayedCall(gameObject, stopDuration, ()=>
			{
				startTime += Time.time - pauseStart;
				moveMe = true;
			});
		}
		else if(e.Data.Name == spineEvent2)
		{
			audioSource.Play(enemyAudio.extra[0]);
			dragonSmoke.SetActive(true);
			playFireSound = false;
		}
		else if(e.Data.Name == spineEvent3)
		{
			if(!playFireSound)
			{
				if(me == EnemyTheme.Boss)
				{
					audioSource.Play(enemyAudio.extra[1]);
				}
				else
				{
					audioSource.Play(enemyAudio.extra[1], 0.5f);
				}
				playFireSound = true;
			}

			dragonFire.SetActive(true);
		}
		else if(e.Data.Name == spineEvent4)
		{
			audioSource.Play(enemyAudio.extra[2]);
			// Bubbles are converted at dragonEffectPoint's world position.
			GameplayController.Instance.ConvertBubbleToNegative(me, dragonEffectPoint.position);
			isAngry = false;
		}
	}

	void HideEffect()
	{
		if(dragonSmoke != null)
			dragonSmoke.SetActive(false);

		if(dragonFire != null)
			dragonFire.SetActive(false);
		
		playFireSound = false;
	}

	/// <summary>
	/// Returns the current animation name, or an empty string when no SkeletonAnimation is
	/// assigned.
	/// </summary>
	string GetAnimName()
	{
		if(spineAnimation != null)
			return spineAnimation.AnimationName;
		else
			return string.Empty;
	}
}
