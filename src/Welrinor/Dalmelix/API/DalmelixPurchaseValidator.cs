namespace Welrinor.Dalmelix.API
{
	public class DalmelixPurchaseValidator : WelrinorSingleton<DalmelixPurchaseValidator>
	{
		public void Initialize()
		{
		}
	}
}
