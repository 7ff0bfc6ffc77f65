using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The player's items, kept in PlayerPrefs.
/// </summary>
public class ItemManager : WelrinorSingleton<ItemManager>
{
	const string GEMS_KEY = "Gems";
	const string LIFES_KEY = "Lifes";

	public static event Action GemsChanged;

	public static int Gems
	{
		get { return PlayerPrefs.GetInt(GEMS_KEY, 0); }
	}

	/// <summary>
	/// A new save starts with AppConfig.INITIAL_LIFE_CAP lives.
	/// </summary>
	public static int Lifes
	{
		get { return PlayerPrefs.GetInt(LIFES_KEY, AppConfig.INITIAL_LIFE_CAP); }
	}

	/// <summary>
	/// While set, playing costs no life.
	/// </summary>
	public bool HasInfiniteLife { get; set; }

	public void Initialize()
	{
	}

	public void SpendLife(int amount)
	{
		if (!HasInfiniteLife)
			PlayerPrefs.SetInt(LIFES_KEY, Mathf.Max(0, Lifes - amount));
	}

	public void AddGems(int amount, ReasonLabel reason)
	{
		PlayerPrefs.SetInt(GEMS_KEY, Gems + amount);
		if (GemsChanged != null)
			GemsChanged();
	}
}
