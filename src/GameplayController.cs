using UnityEngine;
using Welrinor;

/// <summary>
/// The level's bubble board, as the level's other objects see it: the shots left, the score and its star targets,
/// the birds to rescue, the bubble in the cannon, and whether the game takes touches.
/// </summary>
public class GameplayController : WelrinorSingletonScene<GameplayController>
{
	const string BIRD_KILLED_KEY = "BirdKilled";

	public GameObject canon;
	/// <summary>
	/// The bubble in the cannon, null while none is loaded.
	/// </summary>
	public Bubble _loadedBubble;

	public int remainBubbleShoot;
	public int currentScore;
	/// <summary>
	/// The scores of the three stars, lowest first.
	/// </summary>
	public int[] starTargets = new int[3];
	/// <summary>
	/// Bubbles burst towards the lantern, which is full at AppConfig.burstCount.
	/// </summary>
	public int brustBubbleCount;
	/// <summary>
	/// The birds the level asks to rescue.
	/// </summary>
	public int requiredSquirrel;
	public bool allBirdRescued;
	public bool gameEnded;
	public bool isGameAboutToWin;
	public bool canPlayNextLevel;
	public bool isBossDeathAnimationStart;
	public bool IsGameTouchActive { get; set; } = true;

	/// <summary>
	/// The game stops or goes on; the flying bird stops and goes on with it.
	/// </summary>
	public void OnGamePause(bool pause)
	{
		if (GameSceneLoader.HasInstance && GameSceneLoader.Instance.FlyingBird != null)
			GameSceneLoader.Instance.FlyingBird.OnGamePause(pause);
	}

	/// <summary>
	/// The bubble in the cannon goes to the character's hand (the place), drawn at that order, for the power-up throw.
	/// </summary>
	public void SetBoostBubble(Transform place, int zOrder)
	{
		if (_loadedBubble == null)
			return;
		_loadedBubble.transform.SetParent(place, false);
		_loadedBubble.transform.localPosition = Vector3.zero;
		_loadedBubble.UpdateRenderingOrder(zOrder);
	}

	/// <summary>
	/// The thrown boost bubble has reached the cannon and is loaded in it.
	/// </summary>
	public void BoostBubbleLoaded()
	{
		if (_loadedBubble == null)
			return;
		_loadedBubble.transform.SetParent(canon.transform, false);
		_loadedBubble.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The angry enemy's power has turned bubbles negative from its effect point; the board takes touches again.
	/// </summary>
	public void ConvertBubbleToNegative(EnemyTheme enemy, Vector3 position)
	{
		IsGameTouchActive = true;
	}

	/// <summary>
	/// The flying bird was shot down: it pays its gold, more for the first bird ever shot.
	/// </summary>
	public void BirdIsDead(Vector3 position)
	{
		bool first = !PlayerPrefs.HasKey(BIRD_KILLED_KEY);
		PlayerPrefs.SetInt(BIRD_KILLED_KEY, 1);
		ItemManager.Instance.AddGems(first ? AppConfig.BIRD_KILL_GOLD_FIRST_TIME : Random.Range(AppConfig.BIRD_KILL_GOLD_MIN, AppConfig.BIRD_KILL_GOLD_MAX + 1), ReasonLabel.Unknown);
	}

	/// <summary>
	/// The bubble beside the cannon, shot after the loaded one; a swap trades the two.
	/// </summary>
	public Bubble _nextBubble;

	/// <summary>
	/// The bubble waiting in the cannon becomes the boost bubble of that id.
	/// </summary>
	public void ConvertWaitingToBoostBubble(int boostBubbleId)
	{
		if (_loadedBubble == null)
			return;
		_loadedBubble.SetBubbleColor(boostBubbleId, false);
	}

	/// <summary>
	/// The bubble in the cannon becomes the boost bubble of that id (99, the death ball, among them).
	/// </summary>
	public void ConvertToBoostBubble(int boostBubbleId)
	{
		ConvertWaitingToBoostBubble(boostBubbleId);
	}

	/// <summary>
	/// The player asked for a swap: the loaded bubble and the next one change places, when both are there.
	/// </summary>
	public void CheckSwap()
	{
		if (_loadedBubble == null || _nextBubble == null)
			return;
		Bubble loaded = _loadedBubble;
		Transform place = loaded.transform.parent;
		Vector3 position = loaded.transform.localPosition;
		loaded.transform.SetParent(_nextBubble.transform.parent, false);
		loaded.transform.localPosition = _nextBubble.transform.localPosition;
		_nextBubble.transform.SetParent(place, false);
		_nextBubble.transform.localPosition = position;
		_loadedBubble = _nextBubble;
		_nextBubble = loaded;
	}
}
