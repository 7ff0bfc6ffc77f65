using Welrinor;

public class SaleManager : WelrinorSingleton<SaleManager>
{
	public void Initialize()
	{
	}
}
