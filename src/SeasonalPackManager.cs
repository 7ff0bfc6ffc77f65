using Welrinor;

/// <summary>
/// The seasonal packs and the seasons they belong to, read from the game's clock.
/// </summary>
public class SeasonalPackManager : WelrinorSingleton<SeasonalPackManager>
{
	/// <summary>
	/// December, on the clock that a change of the device's clock can't move.
	/// </summary>
	public bool IsChristmas
	{
		get { return UnbiasedTime.Instance.Now().Month == 12; }
	}
}
