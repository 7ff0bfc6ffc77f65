using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The player's items, kept in PlayerPrefs.
/// </summary>
public class ItemManager : WelrinorSingleton<ItemManager>
{
	const string GEMS_KEY = "Gems";

	public static event Action GemsChanged;

	public static int Gems
	{
		get { return PlayerPrefs.GetInt(GEMS_KEY, 0); }
	}

	public void Initialize()
	{
	}

	public void AddGems(int amount, ReasonLabel reason)
	{
		PlayerPrefs.SetInt(GEMS_KEY, Gems + amount);
		if (GemsChanged != null)
			GemsChanged();
	}
}
