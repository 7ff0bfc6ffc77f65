namespace Welrinor
{
	/// <summary>
	/// The game's ads. GlobalTierValue is the player's ad tier, 0 until the ad network tells otherwise.
	/// </summary>
	public class AdvManager : WelrinorSingleton<AdvManager>
	{
		public int GlobalTierValue;

		public void Initialize()
		{
		}
	}
}
