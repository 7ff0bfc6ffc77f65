namespace Welrinor.Dalmelix
{
	/// <summary>
	/// Sends and loads the scores kept in the cloud.
	/// </summary>
	public class DalmelixScoreManager : WelrinorSingleton<DalmelixScoreManager>
	{
	}
}
