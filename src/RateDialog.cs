using UnityEngine;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Asks the player to rate the game; Rate opens the game's page in the store.
/// </summary>
public class RateDialog : WelrinorSingletonSafe<RateDialog>
{
	public void Prompt()
	{
		string rate = TextStrings.Get(rowIds.ID_RATE);
		WelrinorSingletonSafe<WelrinorDialog>.Instance.Show(Communicator.RateMeDialog(), TextStrings.Get(rowIds.ID_RATE_US_TITLE),
			new[] { rate, TextStrings.Get(rowIds.ID_LATER) }).Closed += (string button) =>
		{
			if (button == rate)
				Application.OpenURL("market://details?id=" + Communicator.PACKAGE);
		};
	}
}
