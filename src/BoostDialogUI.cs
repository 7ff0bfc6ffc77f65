using UnityEngine;
using Welrinor;

/// <summary>
/// The level's boost dialog, through which the player uses the gameplay boosts.
/// </summary>
public class BoostDialogUI : WelrinorSingletonSafe<BoostDialogUI>
{
	/// <summary>
	/// The button of a boost (from) was pressed: one boost of that kind is used, if the player has one.
	/// </summary>
	public void BoostButtonPressed(BoostType boost, Transform from)
	{
		if (WelrinorSingleton<BoostManager>.Instance.GetBoostCount(boost) > 0)
			WelrinorSingleton<BoostManager>.Instance.AddBoost(boost, -1, false, ReasonLabel.Unknown);
	}
}
