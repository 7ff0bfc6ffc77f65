namespace Welrinor.Dalmelix
{
	/// <summary>
	/// The player's data kept in the cloud. Nothing is kept here yet, so a logout has nothing to forget.
	/// </summary>
	public class DalmelixCloud : WelrinorSingleton<DalmelixCloud>
	{
		public void Logout()
		{
			WelrinorLog.Info("DalmelixCloud.Logout");
		}
	}
}
