namespace Welrinor.Dalmelix
{
	/// <summary>
	/// A player's id on a social network paired with their cloud id.
	/// </summary>
	public class DalmelixSocialMap
	{
	}
}
