using Welrinor.Dalmelix.API;

namespace Welrinor.Dalmelix
{
	/// <summary>
	/// The game's cloud backend; it signs the player in through the Cognito identity pool it is given. Once DalmelixLogin
	/// has an identity it activates the cloud for that user.
	/// </summary>
	public class Dalmelix : WelrinorSingleton<Dalmelix>
	{
		public string IdentityPoolId;
		public bool enableLogging;
		/// <summary>
		/// The cloud is in use; while off, the sign-ins do not reach it.
		/// </summary>
		public bool ENABLED = true;

		/// <summary>
		/// The game's id in the cloud, the one the cloud API was set up with.
		/// </summary>
		public string GameId
		{
			get { return WelrinorSingleton<DalmelixAPI>.Instance.DalmelixGameId; }
		}

		/// <summary>
		/// The signed-in player's cloud id; empty while signed out.
		/// </summary>
		public string UserId { get; private set; } = string.Empty;

		public void Initialize(string identityPoolId, bool enableLogging)
		{
			IdentityPoolId = identityPoolId;
			this.enableLogging = enableLogging;
		}

		/// <summary>
		/// The player has a cloud identity: the cloud works for that user from now on.
		/// </summary>
		public void Activate()
		{
			UserId = WelrinorSingleton<DalmelixLogin>.Instance.CognitoId;
		}

		public void UserLoggedOut()
		{
			UserId = string.Empty;
		}
	}
}
