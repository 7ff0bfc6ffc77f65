/*
 * Runs one background animal along a spline. On enable it gathers the animals the player has
 * unlocked, picks the one the current level unlocks or a random one, and after 7 to 12 seconds
 * starts a loop that sends it along the path every 40 to 60 seconds. Every timer is a LeanTween
 * delayed call tied to this game object, so disabling the object cancels the loop. When animals
 * are off in the user settings or none is unlocked, the object disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalWalk : MonoBehaviour 
{
	bool isTest = false;
	SWS.splineMove animalMover;
	public List<AnimalAnimator> unlockedAnims;
	public AnimalAnimator[] myAnimals;
	
	bool isStraight, isGameOver;

	public AnimalAnimator animal;

	/// <summary>
	/// On a left corner the mover's object is shown only during a straight run; RightCorner does
	/// the opposite.
	/// </summary>
	public void LeftCorner()
	{
		animalMover.gameObject.SetActive( isStraight );		
	}

	public void RightCorner()
	{
		animalMover.gameObject.SetActive( !isStraight );
	}

	public void GameOver() 
	{
		isGameOver = true;		
	}

	/// <summary>
	/// The resume call is tied to this object, so disabling the object cancels the resume as well.
	/// </summary>
	private void PauseAnim( float delay )
	{
		animalMover.Pause( 0 );
		if( animal != null )
		{
			animal.StopAnim();
		}

		LeanTween.delayedCall( gameObject, delay, () => {			
			if( animal != null ) animal.StartAnim();
			animalMover.Resume();			
		});
	}

	void Awake()
	{
		animalMover = GetComponentInChildren<SWS.splineMove>();

		unlockedAnims = new List<AnimalAnimator>();
		myAnimals = GetComponentsInChildren<AnimalAnimator>(true);
	}

	protected void OnEnable()
	{
		// Cancels the timers from an earlier enable so two show loops never run at once.
		OnDisable();
	
		unlockedAnims.Clear();
		foreach( AnimalAnimator anim in myAnimals )
		{
			if( Welrinor.WelrinorSingleton<UnlockManager>.Instance.IsUnlocked( anim.me ))
			{
				unlockedAnims.Add(anim);
			}

			anim.gameObject.SetActive(false);
		}

		if( Welrinor.WelrinorSingleton<Welrinor.WelrinorSetting>.Instance.userSetting.animalOn && unlockedAnims.Count > 0 )
		{
			EnableAnimal();
			SetAnimalForLevel();

			LeanTween.delayedCall( gameObject, isTest ? 1f : UnityEngine.Random.Range( 7f, 12f ), () => {
				ShowAnimal();
			});
		}
		else
		{
			gameObject.SetActive( false );
		}
	}

	void OnDisable()
	{
		LeanTween.cancel( gameObject );
	}

	void SetAnimalForLevel()
	{
		Animals toUnlock = Welrinor.WelrinorSingleton<UnlockManager>.Instance.ToUnlockAnimal( GlobalData.GetCurrentLevel(), false);
		if( toUnlock != Animals.None )
		{
			foreach( AnimalAnimator anim in unlockedAnims )
			{
				if( anim.me == toUnlock )
				{
					animal = anim;
					break;
				}
			}
		}

		if( animal == null )
		{
			animal = Welrinor.WelrinorRandom.pickRandom( unlockedAnims );
		}
	}

	void ShowAnimal()
	{
		if( isGameOver ) return;
		
		isStraight = Welrinor.WelrinorRandom.getRandomBool();

		EnableAnimal( animal );		

		// Each run picks a direction: a straight run follows the spline forward, turned 180
		// degrees; otherwise the path is reversed at 0 degrees.
		animalMover.reverse = !isStraight;
		animalMover.transform.rotation = Quaternion.Euler( new Vector3( 0, isStraight ? 180 : 0 , 0 ) );		
		animalMover.StartMove();
		LeanTween.delayedCall(gameObject, AnimalRepeatRate(), () =>
		{
			ShowAnimal();
		});		
	}

	void EnableAnimal( AnimalAnimator toShow = null )
	{		
		foreach( AnimalAnimator anim in unlockedAnims )
		{
			if( anim != null )
			{
				anim.gameObject.SetActive( false );
			}		
		}

		if( toShow != null )
		{
			toShow.gameObject.SetActive(true);		
			toShow.StartAnim();
		}
	}

	float AnimalRepeatRate()
	{
		if( isTest )
			return UnityEngine.Random.Range( 18f, 22f );
		else
			return UnityEngine.Random.Range( 40f, 60f );
	}
}
