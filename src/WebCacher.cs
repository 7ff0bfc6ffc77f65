/*
 * A run-long service reached through Instance; calling Initialize changes nothing.
 */
using Welrinor;

public class WebCacher : WelrinorSingleton<WebCacher>
{
	public void Initialize()
	{
	}
}
