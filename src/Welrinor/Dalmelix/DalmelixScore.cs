namespace Welrinor.Dalmelix
{
	/// <summary>
	/// A player's score on a level, as the cloud keeps it.
	/// </summary>
	public class DalmelixScore
	{
	}
}
