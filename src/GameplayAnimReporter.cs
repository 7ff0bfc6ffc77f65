/*
 * Forwards gameplay animation events to every registered IGameplayAnim listener, calling each
 * non-null listener in the order it was added. Listeners join and leave through Add and Remove,
 * and duplicates are ignored. Alongside the broadcast, it counts landed birds and sets
 * GameplayController's allBirdRescued once the count reaches requiredSquirrel.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public interface IGameplayAnim
{
	void GameStarting();
	void Throw();
	void BirdLanded(bool allLanded);
	void Normal();
	void Aim();
	void Lose();
	void Win();
	void WinOver();
	void GameOver();
	void Continue();
	void Special(SpecialState specialState);
}

public class GameplayAnimReporter : WelrinorSingletonScene<GameplayAnimReporter> 
{
	/// <summary>
	/// Incremented once per BirdLanded call; nothing here resets it.
	/// </summary>
	public int birdLanded = 0;

	public List<IGameplayAnim> animReportList = new List<IGameplayAnim>();

	public void Add(IGameplayAnim toAdd)
	{
		if(!animReportList.Contains(toAdd))
			animReportList.Add(toAdd);
	}

	public void Remove(IGameplayAnim toRemove)
	{
		if(animReportList.Contains(toRemove))
			animReportList.Remove(toRemove);
	}

	public bool IsTension
	{
		get
		{
			// Tension means TENSION_BALLS or fewer shots left, while the level is not about to be
			// won and level-up is not in use.
			return GameplayController.Instance.remainBubbleShoot <= AppConfig.TENSION_BALLS && !GameplayController.Instance.isGameAboutToWin && !LevelSelectController.UsingLevelUp;
		}
	}

	public void GameStarting()
	{
        // The selected character and dragon are switched on before any listener is told the game
        // is starting.
        if (LevelCharacterManager.Instance.selectedCharacter != null)
            LevelCharacterManager.Instance.selectedCharacter.gameObject.SetActive(true);
        if (LevelCharacterManager.Instance.selectedDragon != null)
            LevelCharacterManager.Instance.selectedDragon.gameObject.SetActive(true);
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.GameStarting();
	}

	public void Throw()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Throw();
	}

	public void BirdLanded()
	{
		birdLanded ++;

		// Equality, not >=: with requiredSquirrel 3, the third landing sets the flag and passes
		// true, while a fourth passes false.
		if(birdLanded == GameplayController.Instance.requiredSquirrel)
			GameplayController.Instance.allBirdRescued = true;
		
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.BirdLanded(birdLanded == GameplayController.Instance.requiredSquirrel);
	}

	public void Normal()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Normal();
	}

	public void GameOver()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.GameOver();
	}

	public void Lose()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Lose();
	}

	public void WinOver()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.WinOver();
	}

	public void Win()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Win();
	}

	public void Continue()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Continue();
	}

	public void Aim()
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Aim();
	}

	public void SpecialAnim(SpecialState specialState)
	{
		foreach(IGameplayAnim me in animReportList)
			if(me != null)
				me.Special(specialState);
	}
}
