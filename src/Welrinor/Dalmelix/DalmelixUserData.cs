namespace Welrinor.Dalmelix
{
	/// <summary>
	/// What the cloud keeps of a player besides scores.
	/// </summary>
	public class DalmelixUserData
	{
	}
}
