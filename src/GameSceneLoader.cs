/*
 * Keeps a bird, animals and fly and walk paths hidden outside the GAME scene, and stores a
 * per-level "bird hit" flag in ObscuredPrefs as JSON. On every scene load it hides those objects
 * and toggles the map and game loader objects by scene kind. It then schedules SetPosition 0.2 s
 * later, which shows the objects at the origin only when the active scene is GAME. Start makes
 * sure the saved key exists and then loads the map, and each later hit rewrites the whole map to
 * storage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSceneLoader : WelrinorSingletonSafe<GameSceneLoader>
{
	private const string PP_BIRD_HIT_KEY = "LevelBirdHitKey";

	[SerializeField]
	private GameObject bird;

	[SerializeField]
	private GameObject[] animals;

	[SerializeField]
	private GameObject[] flyPath;

	[SerializeField]
	private GameObject[] walkPath;

	[SerializeField]
	private GameObject[] mapLoaders;

	[SerializeField]
	private GameObject[] gameLoaders;

	/// <summary>
	/// Id of the pending delayed SetPosition call, kept so a quicker second scene load can cancel
	/// it rather than run two.
	/// </summary>
	private int? tween;

	/// <summary>
	/// Maps level number to its hit flag; ReadBirdHit replaces this whole instance with the stored
	/// copy.
	/// </summary>
	private Dictionary<int, bool> birdHit = new Dictionary<int, bool>();

	public FlyingBird FlyingBird
	{
		get
		{
			return bird.GetComponent<FlyingBird>();
		}
	}
	
	void Awake()
	{
		base.Awake();
		SetActive(false);
		// Removing before adding leaves exactly one subscription even if Awake runs more than once
		// on this object.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	// Use this for initialization
	void Start () 
	{
		// First run only: stores an empty map so the key exists. Then the hits saved by earlier
		// sessions are read, so a new hit adds to them.
		if(!ObscuredPrefs.HasKey(PP_BIRD_HIT_KEY))
		{
			birdHit = new Dictionary<int, bool>();
			SaveBirdHit();
		}
		ReadBirdHit();
	}

	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Unity's overloaded equality makes this false once the component is destroyed, so no
		// tween is scheduled for a dead object.
		if(this != null)
		{
			if(tween.HasValue)
				LeanTween.cancel(tween.Value);
			
			SetActive(false);
			tween = LeanTween.delayedCall(0.2f, SetPosition).id;
		}

		if(mapLoaders != null)
		{
			foreach(GameObject obj in mapLoaders)
			{
				// Elements here are not null-checked, unlike the array overload of SetActive
				// below.
				obj.SetActive(Welrinor.Constants.Levels.IsMap());
			}
		}
		
		if(gameLoaders != null)
		{
			foreach(GameObject obj in gameLoaders)
			{
				obj.SetActive(Welrinor.Constants.Levels.IsGame());
			}
		}
	}

	void SetActive(GameObject[] objects, bool val)
	{
		// Null or empty arrays are ignored, and null entries inside an array are skipped.
		if(this == null || objects == null || objects.Length == 0)
			return;
		
		foreach(GameObject obj in objects)
		{
			if(obj != null)
				obj.SetActive(val);
		}
	}

	void SetActive(bool val)
	{
		if(this == null)
			return;

		// Wrapping the single bird in an array reuses the null handling of the array overload.
		SetActive(new GameObject[]{ bird }, val);
		SetActive(animals, val);
		SetActive(flyPath, val);
		SetActive(walkPath, val);
	}

	void SetPosition()
	{
		if(this != null)
		{
			int buildIndex = SceneManager.GetActiveScene().buildIndex;
			// The GAME scene shows the scene decorations at the origin, the MAP scene hides them;
			// any other scene leaves their state unchanged.
			if(buildIndex == Constants.Levels.GAME)
			{
				transform.position = Vector2.zero;
				SetActive(true);
			}
			else if(buildIndex == Constants.Levels.MAP)
			{
				SetActive(false);
			}
		}
	}

	void SaveBirdHit()
	{
		ObscuredPrefs.SetString(PP_BIRD_HIT_KEY, WelrinorJsonConvert.SerializeObject(birdHit));
	}

	public void BirdHit()
	{
		BirdHit(GlobalData.GetCurrentLevel());
	}

	/// <summary>
	/// Each call writes the full map back to storage; hitting the same level again only rewrites
	/// true.
	/// </summary>
	public void BirdHit(int levelNum)
	{
		birdHit[levelNum] = true;
		SaveBirdHit();
	}

	public bool IsBirdHit(int levelNum)
	{
		// A level with no entry counts as not hit.
		if(birdHit.ContainsKey(levelNum))
			return birdHit[levelNum];
		
		return false;
	}
	
	void ReadBirdHit()
	{
		if(ObscuredPrefs.HasKey(PP_BIRD_HIT_KEY))
		{
			birdHit = WelrinorJsonConvert.DeserializeObject<Dictionary<int, bool>>(ObscuredPrefs.GetString(PP_BIRD_HIT_KEY));
		}
	}
}
