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

		/// <summary>
		/// The ad networks are not part of this build: the request is logged and no video plays.
		/// </summary>
		public void ShowRewardedVideo()
		{
			WelrinorLog.Info("AdvManager: rewarded video asked for, none to show");
		}
	}
}
