using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The player's boosts, a count of each kept in PlayerPrefs.
/// </summary>
public class BoostManager : WelrinorSingleton<BoostManager>
{
	const string BOOST_KEY = "Boost_";

	public static event Action<BoostType> BoostChanged;

	public void Initialize()
	{
	}

	public int GetBoostCount(BoostType boost)
	{
		return PlayerPrefs.GetInt(BOOST_KEY + boost, 0);
	}

	/// <summary>
	/// Adds boosts of that type; isPurchased tells bought ones from won ones.
	/// </summary>
	public void AddBoost(BoostType boost, int count, bool isPurchased, ReasonLabel reason)
	{
		PlayerPrefs.SetInt(BOOST_KEY + boost, GetBoostCount(boost) + count);
		if (BoostChanged != null)
			BoostChanged(boost);
	}

	/// <summary>
	/// Drops the boosts picked for the next level; none is picked yet.
	/// </summary>
	public void ClearSelectedBooster()
	{
	}
}
