namespace Welrinor.Dalmelix
{
	/// <summary>
	/// The game's cloud backend; it signs the player in through the Cognito identity pool it is given.
	/// </summary>
	public class Dalmelix : WelrinorSingleton<Dalmelix>
	{
		public string IdentityPoolId;
		public bool enableLogging;

		public void Initialize(string identityPoolId, bool enableLogging)
		{
			IdentityPoolId = identityPoolId;
			this.enableLogging = enableLogging;
		}
	}
}
