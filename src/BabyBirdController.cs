/*
 * Drives one rescued bird from release to its final animation. InitializeForLevel parents the
 * bird's visual under this object and picks a bird type and a destination, Start triggers the
 * release, and the bird then flies along a LeanTween Bezier path. Landing birds register with the
 * GameplayAnimReporter, land, and alternate between idle and walk moves driven from Update until
 * IGameplayAnim callbacks switch them to happy, continue or end-of-game animations. Fly-away birds
 * leave the screen and are destroyed, while attacking birds wait at a dragon path point until
 * ChangeToAttackState sends them through an attack and off screen. Every transition goes through
 * ChangeState, and Spine completion events feed back into it, with nextState holding an outcome
 * that arrives before the bird has landed.
 */
using System.Collections;
using Welrinor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BabyBirdController : MonoBehaviour, IGameplayAnim
{
    /// <summary>
    /// The numeric order matters because the IGameplayAnim handlers and the Spine completion
    /// handler compare states with &lt;, &gt; and &gt;=. Everything below Landed counts as not yet
    /// landed, and Continue and GameEnd rank above every landed behaviour.
    /// </summary>
    private enum RescuedBirdState
    {
        None = 0,
        InCage = 1,
        Release = 2,
        Flying = 3,
        Waiting = 4,
        Landed = 5,

        Attack = 6,
        Idle = 7,
        Walk = 8,
        Happy = 9,

        Continue = 10,
        GameEnd = 11
    }

    public const float               WIN_FLY_DELAY = 3f;

    [SerializeField] private GameObject hitText;

    [SerializeField] private FaceDirection flipStyle;
    [SerializeField] private BabyBirdType  babybirdType;

    [SerializeField] private SpeechBubble speechBubblePrefab;

    public Image[]   landingAreas;
    public Transform[] flyAwayBirdScreenOutPoint;

    public WelrinorAudioSource audioSource;

    /// <summary>
    /// Shared by all birds. It is set when ChangeToAttackState succeeds and cleared 0.95 s into the
    /// attack coroutine, after BirdLanded has been reported.
    /// </summary>
    public static bool IsBirdAttacking { set; get; } = false;

    [SerializeField] private float moveSpeed = 0.1f;
    

    [SerializeField] private SkeletonAnimation spineAnimation;
    private Spine.AnimationState spineAnimationState; // Spine Animation State

    #region walking birds

    [SerializeField] private Vector2 bottom_left;
    [SerializeField] private Vector2 top_right;

    /// <summary>
    /// Packed as (minX, maxX, minY, maxY) in local coordinates: OnWalk draws x between x and y, and
    /// y between z and w. walkAreaExtended replaces it on iPhone X and wider-aspect screens.
    /// </summary>
    [SerializeField] private Vector4 walkArea;
    [SerializeField] private Vector4 walkAreaExtended;
    /// <summary>
    /// Narrows both walk ranges by this amount on each side, and the picked x is then shifted right
    /// by the same amount.
    /// </summary>
    private                  float   minimumWalkDistance;
    /// <summary>
    /// Walk destination in local space; its z copies y, so depth follows height as in OnLanded.
    /// </summary>
    private                  Vector3 newLocation;
    /// <summary>
    /// Drawn in 2–6 s by OnIdle. Update adds frame time to idleCounter and compares the two to
    /// decide when to walk again.
    /// </summary>
    private                  float   idleDuration;
    private                  float   idleCounter;

    #endregion

    #region Attacking Bird Vars

    [Header( "Attacking Bird Fly Var" )]
    [SerializeField] private AnimationCurve flyCurve;
    /// <summary>
    /// Bezier offset used for the attacking bird's flight to its wait point.
    /// </summary>
    [SerializeField] private Vector3        manipulateVec;

    /// <summary>
    /// Set through IGameplayAnim.BirdLanded. Once true, Update stops idle and walk motion, the
    /// transition handler goes to GameEnd, and OnGameEnd plays the win animation.
    /// </summary>
    private bool isFinalBirdLanded = false;

    #endregion

    /// <summary>
    /// Points 0, 1 and 2 are read by GetTarget, GetSecondTarget and GetThirdTarget for the
    /// attacking bird, so the path needs at least three entries.
    /// </summary>
    public Transform[] dragonPath => Welrinor.WelrinorSingletonScene<LevelCharacterManager>.Instance.dragonPath;
    /// <summary>
    /// Re-rolled on every read. Landing birds get 2–4.5 s and attacking birds 1.8–2.2 s, both
    /// rounded to 0.01 s; fly-away birds get a fixed 2 s and any other type gets 0.
    /// </summary>
    private float      FlyDuration => babybirdType == BabyBirdType.Landing_Bird ? (float)System.Math.Round( Random.Range( 2f  , 4.5f ) , 2 ) :
                                      babybirdType == BabyBirdType.Fly_Away_Bird ? 2f :
                                      babybirdType == BabyBirdType.Attacking_Bird ? (float)System.Math.Round( Random.Range( 1.8f  , 2.2f ) , 2 ) : 0f;

    [SerializeField] private RescuedBirdState currentState = RescuedBirdState.InCage;
    /// <summary>
    /// Defaults to Release, which is below Landed, so unless a game event overwrites it the
    /// transition handler falls back to idle or walk.
    /// </summary>
    private RescuedBirdState nextState    = RescuedBirdState.Release;
    /// <summary>
    /// The state Happy returns to when its animation completes.
    /// </summary>
    private RescuedBirdState prevState    = RescuedBirdState.InCage;

    private Vector2 targetPosition;
    private Vector3 attackingBirdPositionShift = new Vector3( -0.116f , -0.33f , 0f );

    /// <summary>
    /// Completion events for any other animation, including ones queued by AddAnim, are ignored by
    /// SpineAnimationState_Complete.
    /// </summary>
    private string lastPlayedAnimation = string.Empty;

    /// <summary>
    /// When true, GetTarget returns a random corner of the chosen landing area instead of a random
    /// interior point.
    /// </summary>
    private static bool TEST_LANDING = false;

    #region Initialisation

    /// <summary>
    /// Sets the bird type and targetPosition that the release sequence started in Start later
    /// reads. The type is Attacking_Bird on dragon levels, otherwise Fly_Away_Bird or Landing_Bird
    /// from the child's flag. The child's x scale is negated when the target lies to the right: for
    /// target x 3 and bird x 1 a scale x of 1 becomes -1.
    /// </summary>
    public void InitializeForLevel( BabyBirdItem child )
    {
        child.transform.SetParent( this.transform , false );

        spineAnimation         = child.GetComponent<SkeletonAnimation>();
        flipStyle              = child.faceFlyDirection;

        if( GlobalData.IsDragonLevel() )
        {
            babybirdType          = BabyBirdType.Attacking_Bird;
        }
        else if( child.flyAwayBird )
        {
            babybirdType = BabyBirdType.Fly_Away_Bird;
        }
        else
        {
            babybirdType = BabyBirdType.Landing_Bird;
        }

        if( audioSource == null )
        {
            audioSource = this.GetComponent<WelrinorAudioSource>();
        }

        audioSource.Check();

        targetPosition = GetTarget();

        Vector3 originalScale = child.transform.localScale;
        originalScale.x *= targetPosition.x > this.transform.position.x ? -1 : 1;
        child.transform.localScale = originalScale;


        if( babybirdType == BabyBirdType.Attacking_Bird )
        {
            // Sets the local x and y; the following line then overrides world z with the shared
            // ZOffset.
            child.transform.localPosition = attackingBirdPositionShift;
        }

        child.transform.position = new Vector3( child.transform.position.x , child.transform.position.y , ZOffset );

        child.gameObject.SetActive( true );
    }

    /// <summary>
    /// Shared by every bird and read once per bird in InitializeForLevel.
    /// </summary>
    public static float ZOffset { set; get; }

    /// <summary>
    /// Only a bird currently in Landed can attack; otherwise it returns false with nothing changed.
    /// It flags IsBirdAttacking at once, flies 0.3 s with linear easing to the second dragon path
    /// point, and enters Attack on arrival.
    /// </summary>
    public bool ChangeToAttackState()
    {
        if( currentState != RescuedBirdState.Landed )
        {
            return false;
        }

        IsBirdAttacking = true;

        FlyMe( GetSecondTarget() , 0.3f , 0f , Vector2.zero , LeanTweenType.linear , null , () => {
            ChangeState( RescuedBirdState.Attack );
        } );
        return true;
    }

    #endregion

    private void Start()
    {
        ChangeState( RescuedBirdState.Release );
    }

    /// <summary>
    /// Only landing birds not yet marked final move here. Walk steps toward newLocation at one
    /// third of a local unit per second and switches to Idle on exact arrival, which MoveTowards
    /// guarantees. Idle accumulates time until idleDuration passes, then walks again.
    /// </summary>
    private void Update()
    {
        if( babybirdType == BabyBirdType.Landing_Bird && !isFinalBirdLanded )
        {
            if( currentState == RescuedBirdState.Walk )
            {
                this.transform.localPosition = Vector3.MoveTowards( this.transform.localPosition , newLocation , Time.deltaTime / 3 );
                if( this.transform.localPosition == newLocation )
                {
                    ChangeState( RescuedBirdState.Idle );
                }
            }
            else if( currentState == RescuedBirdState.Idle )
            {
                idleCounter += Time.deltaTime;
                if( idleCounter > idleDuration )
                {
                    ChangeState( RescuedBirdState.Walk );
                    idleCounter = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Stops pending DelayCall callbacks and the attack coroutine. LeanTween moves started by FlyMe
    /// are not coroutines and are not affected.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    #region State Changes

    /// <summary>
    /// Records the outgoing state, runs the entry action for newState, then stores newState. None,
    /// InCage and Waiting have no entry action and are only stored.
    /// </summary>
    private void ChangeState( RescuedBirdState newState )
    {
        prevState = currentState;

        switch( newState )
        {
            case RescuedBirdState.Release:
                OnReleaseFromCage();
                break;
            case RescuedBirdState.Flying:
                OnFlying();
                break;
            case RescuedBirdState.Landed:
                OnLanded();
                break;
            case RescuedBirdState.Idle:
                if( newState == RescuedBirdState.Continue || newState == RescuedBirdState.GameEnd )
                    return;
                OnIdle();
                break;
            case RescuedBirdState.Walk:
                if( newState == RescuedBirdState.Continue || newState == RescuedBirdState.GameEnd )
                    return;
                OnWalk();
                break;
            case RescuedBirdState.Attack:
                OnAttack();
                break;
            case RescuedBirdState.Happy:
                // Entering Happy from Happy would make Happy its own return state, so Idle is used
                // instead; otherwise the state before Happy is kept for the completion handler.
                prevState = currentState == newState ? RescuedBirdState.Idle : currentState;
                OnHappy();
                break;
            case RescuedBirdState.Continue:
                OnContinue();
                break;
            case RescuedBirdState.GameEnd:
                OnGameEnd( isFinalBirdLanded );
                break;
            default:
                break;
        }

        currentState = newState;
    }

    /// <summary>
    /// Only landing birds are added to the GameplayAnimReporter. Flight begins 0.1 s after the
    /// release sound starts.
    /// </summary>
    private void OnReleaseFromCage()
    {
        if( babybirdType == BabyBirdType.Landing_Bird )
        {
            WelrinorSingletonScene<GameplayAnimReporter>.Instance.Add( this );
        }

        audioSource.Play( WelrinorSingletonSafe<BaseManager>.Instance.sfxRescueBirds.release , audioSource.volume );

        float delay = 0.1f;

        DelayCall( delay , () => {
           ChangeState( RescuedBirdState.Flying );
        } );
    }

    private void OnFlying()
    {
        audioSource.Play( WelrinorSingletonSafe<BaseManager>.Instance.sfxRescueBirds.flying[ 0 ] , audioSource.volume , loop: true );

        #region common
        Vector2 manipulate = Vector2.zero;

        if( babybirdType == BabyBirdType.Landing_Bird )
        {
            // The offset is left, up or none, scaled by a factor of 1–3. It is added to the target
            // to form a Bezier control point, so a zero offset keeps the path straight.
            manipulate = Welrinor.WelrinorRandom.pickRandom( Vector2.left , Vector2.up , Vector2.zero ) * Random.Range( 1f , 3f );
            float totalTime = FlyMe( targetPosition , FlyDuration , 0f , manipulate , LeanTweenType.easeInBack , null , onComplete: () => {
                                   ChangeState( RescuedBirdState.Landed );
                               } );

            // The transition animation starts 0.16 s before the flight ends, and its completion
            // decides the bird's next state.
            DelayCall( totalTime-0.16f , () => {
                PlayAnim( AnimName.BirdAnimation.OrangeBird.Transition );
            } );

        }
        else if( babybirdType == BabyBirdType.Fly_Away_Bird )
        {
            // Bends the path downward and away from the target's side. For a target to the right,
            // xDir is -1, so the offset is (-k, -k) with k in 1–5.
            int         xDir        = targetPosition.x > this.transform.position.x ? -1 : 1;
            manipulate = ( Vector2.down + ( Vector2.right * xDir ) ) * Random.Range( 1f , 5f );

            FlyMe( targetPosition , FlyDuration , 0f , manipulate , LeanTweenType.easeInBack , null , () => {
                Destroy( this.gameObject );
            } );

            // Fly-away birds report BirdLanded as soon as their flight starts, not on arrival.
            WelrinorSingletonScene<GameplayAnimReporter>.Instance.BirdLanded();
        }
        else if( babybirdType == BabyBirdType.Attacking_Bird )
        {
            manipulate = Welrinor.WelrinorRandom.pickRandom( Vector2.left , Vector2.zero ) * Random.Range( 2f , 4f );

            // Flies to the scene's wait point in FlyDuration minus 0.5 s, which is 1.3–1.7 s,
            // eased by flyCurve.
            FlyMe( Welrinor.WelrinorSingletonScene<LevelCharacterManager>.Instance.waitPointForBird.position , FlyDuration - 0.5f , 0f , manipulateVec , LeanTweenType.animationCurve , flyCurve , () => {
                ChangeState( RescuedBirdState.Landed );
            } );
        }
        #endregion
    }

    private void OnLanded()
    {
        if( babybirdType == BabyBirdType.Landing_Bird )
        {
            // z takes the local y value, so depth follows height as in OnWalk.
            this.transform.localPosition = new Vector3( this.transform.localPosition.x ,
                this.transform.localPosition.y , this.transform.localPosition.y );

            audioSource.Play( WelrinorSingletonSafe<BaseManager>.Instance.sfxRescueBirds.landed );

            WelrinorSingletonScene<GameplayAnimReporter>.Instance.BirdLanded();
            
        }
        else if( babybirdType == BabyBirdType.Fly_Away_Bird )
        {
            Destroy( this.gameObject , 1f );
        }
        else if( babybirdType == BabyBirdType.Attacking_Bird )
        {
        }
    }

    private void OnAttack()
    {
        StartCoroutine( OnAttackingBirdLanded() );
    }

    /// <summary>
    /// Picks a random looping idle animation and a fresh wait of 2–6 s for Update to measure.
    /// </summary>
    private void OnIdle()
    {
        string animName = Welrinor.WelrinorRandom.pickRandom( AnimName.BirdAnimation.Idle );

        PlayAnim( animName , true );

        idleDuration = Random.Range( 2f , 6f );
    }

    /// <summary>
    /// Example with walkArea (-2, 2, -1, 1) and minimumWalkDistance 0.5: x is drawn in -1.5..1.5
    /// and then shifted by 0.5, and y is drawn in -0.5..0.5.
    /// </summary>
    private void OnWalk()
    {
        if( Welrinor.WelrinorUILib.IsIphoneX() || Welrinor.WelrinorUILib.ScreenAspectRatio == Welrinor.WelrinorUILib.ARRange.MORE_IPHONE )
        {
            newLocation = new Vector3( Random.Range( walkAreaExtended.x + minimumWalkDistance , walkAreaExtended.y - minimumWalkDistance ) ,
                Random.Range( walkAreaExtended.z + minimumWalkDistance , walkAreaExtended.w - minimumWalkDistance ) , 0f );
        }
        else
        {
            newLocation = new Vector3( Random.Range( walkArea.x + minimumWalkDistance , walkArea.y - minimumWalkDistance ) ,
                Random.Range( walkArea.z + minimumWalkDistance , walkArea.w - minimumWalkDistance ) , 0f );
        }

        newLocation.x += minimumWalkDistance;

        newLocation.z = newLocation.y;

        FlipForTarget( new Vector2( newLocation.x , newLocation.y ) );

        PlayAnim( AnimName.BirdAnimation.Walk , true );
    }

    private void OnHappy()
    {
        PlayAnim( AnimName.BirdAnimation.OrangeBird.Happy_rescued , false );
    }

    private void OnContinue()
    {
        PlayAnim( AnimName.BirdAnimation.Continue , true );
    }

    /// <summary>
    /// Queues the Win or GameOver animation on track 0 behind the current one, looping, with a
    /// random 1–2 s delay passed to Spine's AddAnimation.
    /// </summary>
    private void OnGameEnd( bool win )
    {
        AddAnim( win ? AnimName.BirdAnimation.Win : AnimName.BirdAnimation.GameOver , true , 1f , Random.Range( 1f , 2f ) );
    }

    /// <summary>
    /// Triggers the Animator at 0 s, reports BirdLanded at 0.6 s and clears IsBirdAttacking at 0.95
    /// s. It then flies 1 s to a point offset by (0.5, 0.5) from the third path point and destroys
    /// the object 0.55 s after arrival.
    /// </summary>
    private IEnumerator OnAttackingBirdLanded()
    {
        GetComponentInChildren<Animator>().SetTrigger( "Attack" );

        yield return new WaitForSeconds( 0.6f );

        WelrinorSingletonScene<GameplayAnimReporter>.Instance.BirdLanded();

        yield return new WaitForSeconds( 0.35f);

        IsBirdAttacking = false;

        FlyMe( GetThirdTarget() , 1f , 0f , Vector2.zero , LeanTweenType.linear , null , () => {
            Destroy( gameObject, 0.55f );
        } );

        
        yield return null;
    }

    #endregion

    /// <summary>
    /// Mathf.Lerp clamps its factor, so the final frame lands exactly on the start angle plus angle
    /// even when t overshoots duration.
    /// </summary>
    IEnumerator Rotate( float duration , float angle = -180f )
    {
        float startRotation = transform.eulerAngles.z;
        float endRotation = startRotation + angle;
        float t = 0.0f;
        while( t < duration )
        {
            t += Time.deltaTime;
            float zRotation = Mathf.Lerp( startRotation , endRotation , t / duration );
            transform.eulerAngles = new Vector3( transform.eulerAngles.x , transform.eulerAngles.y , zRotation );
            yield return null;
        }
    }

    /// <summary>
    /// Faces the target by setting the Y rotation to 180 or 0. LEFT-style birds compare against
    /// world x and RIGHT-style birds against local x; any other style leaves the rotation
    /// unchanged.
    /// </summary>
    private void FlipForTarget( Vector2 targetPosition )
    {
        if( flipStyle == FaceDirection.LEFT )
        {
            Flip( targetPosition.x > this.transform.position.x ? 180f : 0f  );
        }
        else if( flipStyle == FaceDirection.RIGHT )
        {
            Flip( targetPosition.x < this.transform.localPosition.x ? 180f : 0f );
        }
    }

    private void Flip( float finalY )
    {
        LeanTween.rotateY( this.gameObject , finalY , 0f );
    }

    /// <summary>
    /// Landing birds pick a random landing area and a random point inside its world rectangle.
    /// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners 0 and 2
    /// bound x and corners 0 and 1 bound y.
    /// </summary>
    private Vector2 GetTarget()
    {
        if( babybirdType == BabyBirdType.Attacking_Bird )
        {
            return dragonPath[0].position;
        }
        if( babybirdType == BabyBirdType.Fly_Away_Bird )
        {
            return Welrinor.WelrinorRandom.pickRandom( flyAwayBirdScreenOutPoint ).position;
        }
        Vector3[] fourCornersArray = new Vector3[ 4 ];

        ( Welrinor.WelrinorRandom.pickRandom( landingAreas ) ).GetComponent<RectTransform>().GetWorldCorners( fourCornersArray );

        if( TEST_LANDING )
        {
            Debug.LogError( "-- TEST LANDING bird at corner" );
            return Welrinor.WelrinorRandom.pickRandom( fourCornersArray );
        }

        float landingX = Random.Range( fourCornersArray[ 0 ].x , fourCornersArray[ 2 ].x );
        float landingY = Random.Range( fourCornersArray[ 0 ].y , fourCornersArray[ 1 ].y );

        return new Vector2( landingX , landingY );
    }

    /// <summary>
    /// Only attacking birds have a further target. Other types log an error and fall back to
    /// GetTarget, which rolls a new random point.
    /// </summary>
    private Vector2 GetSecondTarget()
    {
        if( babybirdType == BabyBirdType.Attacking_Bird )
        {
            return dragonPath[ 1 ].position;
        }

        WelrinorLog.Error( "2nd target does not exist" );

        return GetTarget();
    }

    private Vector2 GetThirdTarget()
    {
        if( babybirdType == BabyBirdType.Attacking_Bird )
        {
            return dragonPath[ 2 ].position + new Vector3(0.5f  , 0.5f);
        }

        WelrinorLog.Error( "2nd target does not exist" );

        return GetTarget();
    }

    /// <summary>
    /// Moves the whole object along a LeanTween Bezier path from its current position to
    /// destination, with destination and destination + manipulate as control points. It returns
    /// delay + flyTime so callers can time events to arrival; for example, delay 0 and flyTime 3
    /// returns 3. A custom curve is used only with the animationCurve type and a non-null curve,
    /// and onComplete runs when the move ends.
    /// </summary>
    float FlyMe( Vector2 destination , float flyTime , float delay , Vector2 manipulate , LeanTweenType leanTweenType = LeanTweenType.linear , AnimationCurve curve = null , System.Action onComplete = null )
    {
        FlipForTarget( destination );

        LTBezierPath ltPath = new LTBezierPath( new Vector3[] {
            this.transform.position ,
            destination ,
            destination + manipulate ,
            destination
        } );

        LTDescr destinationTween = LeanTween.move( this.gameObject , ltPath , flyTime ).setDelay( delay )
            .setOvershoot( 0.3f )
            .setOnComplete( onComplete );

        if( leanTweenType == LeanTweenType.animationCurve && curve != null )
            destinationTween.setEase( curve );
        else
            destinationTween.setEase( leanTweenType );

        return ( delay + flyTime );
    }

    #region BirdAction

    void IGameplayAnim.GameStarting()
    {
    }

    void IGameplayAnim.Throw()
    {
    }

    /// <summary>
    /// Records whether the reported landing is the final one.
    /// </summary>
    void IGameplayAnim.BirdLanded(bool final)
    {
        isFinalBirdLanded = final;
    }

    /// <summary>
    /// Before landing, the outcome is stored in nextState and applied when the transition animation
    /// completes; after landing it applies at once.
    /// </summary>
    void IGameplayAnim.GameOver()
    {
        if( currentState < RescuedBirdState.Landed )
        {
            nextState = RescuedBirdState.GameEnd;
        }
        else
        {
            ChangeState( RescuedBirdState.GameEnd );
        }
    }

    void IGameplayAnim.Continue()
    {
        ( this as IGameplayAnim ).Normal();
    }

    void IGameplayAnim.WinOver()
    {
    }

    /// <summary>
    /// Only birds past Landed resume, choosing Idle or Walk through getRandomWeightageBool(60).
    /// </summary>
    void IGameplayAnim.Normal()
    {
        if( currentState > RescuedBirdState.Landed )
        {
            this.ChangeState( Welrinor.WelrinorRandom.getRandomWeightageBool( 60 ) ? RescuedBirdState.Idle : RescuedBirdState.Walk );
        }
    }

    /// <summary>
    /// Defers or applies Continue in the same way GameOver handles GameEnd.
    /// </summary>
    void IGameplayAnim.Lose()
    {
        if( currentState < RescuedBirdState.Landed )
        {
            nextState = RescuedBirdState.Continue;
        }
        else
        {
            ChangeState( RescuedBirdState.Continue );
        }
    }

    /// <summary>
    /// Uses the same deferral as GameOver. Whether the win or game-over animation plays comes from
    /// isFinalBirdLanded, not from which callback arrived.
    /// </summary>
    void IGameplayAnim.Win()
    {
        if( currentState < RescuedBirdState.Landed )
        {
            nextState = RescuedBirdState.GameEnd;
        }
        else
        {
            ChangeState( RescuedBirdState.GameEnd );
        }
    }

    void IGameplayAnim.Aim()
    {
    }

    /// <summary>
    /// Only BeforeBurst is handled, and only idle or walking birds react by playing Happy once; its
    /// completion returns them to the previous state.
    /// </summary>
    void IGameplayAnim.Special( SpecialState specialState )
    {
        switch( specialState )
        {
            case SpecialState.BeforeBurst:
                {
                    if( currentState == RescuedBirdState.Idle || currentState == RescuedBirdState.Walk )
                    {
                        ChangeState( RescuedBirdState.Happy );
                    }
                    return;
                }
        }
    }

    #endregion

    #region Spine Utilities
    /// <summary>
    /// Removing the handler before adding it leaves a single Complete subscription however often
    /// this runs.
    /// </summary>
    private void SetAnimationState()
    {
        spineAnimationState = spineAnimation.AnimationState;

        if( spineAnimationState == null )
            return;

        spineAnimationState.Complete -= SpineAnimationState_Complete;
        spineAnimationState.Complete += SpineAnimationState_Complete;
    }

    /// <summary>
    /// Replaces track 0, sets the time scale for the whole animation state, and records the name so
    /// the completion handler recognises it. The state and its event hook are fetched on first use.
    /// </summary>
    private void PlayAnim(  string animName, bool loop = false, float timeScale = 1 )
    {
        if( spineAnimationState == null )
            SetAnimationState();

        if( spineAnimationState != null && AnimCtrl.IsValidAnimation( spineAnimation , animName ) )
        {
            spineAnimationState.SetAnimation( 0 , animName , loop );
            spineAnimationState.TimeScale = timeScale;
            lastPlayedAnimation = animName;
        }
        else
        {
            Debug.LogError( $"Either Animation name {animName} is not valid or spineAnimationState is null" );
        }
    }

    /// <summary>
    /// Queues on track 0 behind the current entry without updating lastPlayedAnimation. It needs
    /// spineAnimationState to have been fetched already by PlayAnim.
    /// </summary>
    private void AddAnim( string animName , bool loop = false , float timeScale = 1 , float delay = 0 )
    {
        if( spineAnimationState != null && AnimCtrl.IsValidAnimation( spineAnimation , animName ) )
        {
            spineAnimationState.AddAnimation( 0 , animName , loop , delay );
            spineAnimationState.TimeScale = timeScale;
        }
        else
        {
            Debug.LogError( $"Either Animation name {animName} is not valid or spineAnimationState is null" );
        }
    }

    private void SpineAnimationState_Complete( Spine.TrackEntry trackEntry )
    {
        if( trackEntry.Animation.Name != lastPlayedAnimation )
            return;

        switch( trackEntry.Animation.Name )
        {
            case AnimName.BirdAnimation.OrangeBird.Transition:
                // A deferred outcome at or above the current state is applied; for example,
                // Continue (10) or GameEnd (11) against Landed (5). Release (2) or None (0) falls
                // through to the else branch, which sometimes shows a speech bubble and then goes
                // to idle, walk, or GameEnd for the final bird.
                if( nextState >= currentState )
                {
                    ChangeState( nextState );
                }
                else
                {
                    if( Welrinor.WelrinorRandom.getRandomWeightageBool( 25 ) )
                    {
                        SpeechBubble newBubble = Instantiate( speechBubblePrefab , this.transform , false );

                        audioSource.Play( WelrinorSingletonSafe<BaseManager>.Instance.sfxRescueBirds.speech , audioSource.volume );

                        newBubble.Show();
                    }


                    ChangeState( !isFinalBirdLanded ? (Welrinor.WelrinorRandom.getRandomWeightageBool( 60 ) ? RescuedBirdState.Idle : RescuedBirdState.Walk) : RescuedBirdState.GameEnd );

                }

                // Cleared so a later transition completion does not replay the same outcome.
                nextState = RescuedBirdState.None;
                break;
            case AnimName.BirdAnimation.OrangeBird.Happy_rescued:
                ChangeState( prevState );
                break;
        }
    }

    #endregion



    #region Delay and Call
    /// <summary>
    /// Runs the callback after delay seconds of scaled time; disabling the object cancels it
    /// through OnDisable.
    /// </summary>
    void DelayCall( float delay , System.Action callback )
    {
        StartCoroutine( _DelayCall( delay , callback ) );
    }

    IEnumerator _DelayCall( float delay , System.Action callback )
    {
        yield return new WaitForSeconds( delay );
        callback();
    }
    #endregion
}
