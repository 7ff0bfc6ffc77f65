/*
 * Preview panel with one child display per baby bird, character, dragon and animal theme; Awake
 * collects them, inactive ones included. Each Show overload first hides everything, then activates
 * the first child whose me matches and logs an error when none does. The Random character theme
 * instead passes the character list to randomChar.Refresh.
 */
using Welrinor;
using UnityEngine;

public class CharactersUI : WelrinorSingletonSafe<CharactersUI>
{
	public BabyBirdThemeDisplayItem[] myBabyBirds;
	public CharacterThemeDisplayItem[] mycharacters;
	public DragonThemeDisplayItem[] myDragons;
	public AnimalItem[] myAnimals;
	public RandomCharacterThemeDisplay randomChar;

	void Awake()
	{
		base.Awake();
		myBabyBirds = GetComponentsInChildren<BabyBirdThemeDisplayItem>(true);
		mycharacters = GetComponentsInChildren<CharacterThemeDisplayItem>(true);
		myDragons = GetComponentsInChildren<DragonThemeDisplayItem>(true);
		myAnimals = GetComponentsInChildren<AnimalItem>(true);
		// Every display starts hidden.
		CloseAll();
	}

	/// <summary>
	/// Needs randomChar assigned and the arrays filled by Awake before it runs.
	/// </summary>
	public void CloseAll()
	{
		randomChar.gameObject.SetActive(false);
		foreach(var i in myBabyBirds)
			i.gameObject.SetActive(false);
		foreach(var i in mycharacters)
			i.gameObject.SetActive(false);
		foreach(var i in myDragons)
			i.gameObject.SetActive(false);
		foreach(var i in myAnimals)
			i.gameObject.SetActive(false);
	}

	public void Show(RescueBirdTheme me)
	{
		CloseAll();
		foreach(var i in myBabyBirds)
		{
			if(i != null && i.me == me)
			{
				i.gameObject.SetActive(true);
				return;
			}
		}
		WelrinorLog.Error("No char found: " + me, null);
		
	}

	public void Show(CharacterTheme me, bool isThemeUI=false)
	{
		CloseAll();
		if (me == CharacterTheme.Random)
		{
			randomChar.Refresh(mycharacters);
		}
		else
		{
			foreach(var i in mycharacters)
			{
				if(i != null && i.me == me)
				{
					// A character display is shown through its own Show, which receives isThemeUI,
					// instead of just being activated.
					i.Show(isThemeUI);
					return;
				}
			}
			WelrinorLog.Error("No char found: " + me, null);
		}
	}

	public void Show(EnemyTheme me)
	{
		CloseAll();
		foreach(var i in myDragons)
		{
			if(i != null && i.me == me)
			{
				i.gameObject.SetActive(true);
				return;
			}
		}
		WelrinorLog.Error("No char found: " + me, null);
	}

	public void Show(Animals me)
	{
		CloseAll();
		foreach(var i in myAnimals)
		{
			if(i != null && i.me == me)
			{
				i.gameObject.SetActive(true);
				return;
			}
		}
		WelrinorLog.Error("No char found: " + me, null);
	}
}
