using Welrinor;

public class BoostManager : WelrinorSingleton<BoostManager>
{
	public void Initialize()
	{
	}

	/// <summary>
	/// Drops the boosts picked for the next level; none is picked yet.
	/// </summary>
	public void ClearSelectedBooster()
	{
	}
}
