/*
 * A service kept across scene loads; its Initialize, when called, does nothing.
 */
namespace Welrinor.Dalmelix.API
{
	public class DalmelixAPIUserDeviceManager : WelrinorSingleton<DalmelixAPIUserDeviceManager>
	{
		public void Initialize()
		{
		}
	}
}
