// Stand-in for the AWS SDK for Unity's Cognito sign-in: credentials hold the logins added and get an identity id
// from the identity pool. The pool answers with an error (it can't be reached) unless the host gave the login an
// identity; a login the host refused is answered NotAuthorizedException.
using System;
using System.Collections.Generic;

namespace Amazon
{
	public class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");

		RegionEndpoint(string systemName) { SystemName = systemName; }

		public string SystemName { get; }
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials { }

	public class AmazonServiceException : Exception
	{
		public AmazonServiceException(string message) : base(message) { }
	}
}

namespace Amazon.CognitoIdentity.Model
{
	public class NotAuthorizedException : Amazon.Runtime.AmazonServiceException
	{
		public NotAuthorizedException(string message) : base(message) { }
	}
}

namespace Amazon.CognitoIdentity
{
	public class AmazonCognitoIdentityResult<T>
	{
		public T Response { get; internal set; }
		public Exception Exception { get; internal set; }
	}

	public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
	{
		static readonly Dictionary<string, string> identities = new Dictionary<string, string>();
		static readonly HashSet<string> refused = new HashSet<string>();
		readonly Dictionary<string, string> logins = new Dictionary<string, string>();
		string identityId;

		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }

		/// <summary>Host API (not the SDK's): the pool gives the identity to the provider's login with that token.</summary>
		public static void GiveIdentity(string providerName, string token, string identity) { identities[providerName + " " + token] = identity; }

		/// <summary>Host API (not the SDK's): the pool refuses the provider's login with that token.</summary>
		public static void Refuse(string providerName, string token) { refused.Add(providerName + " " + token); }

		internal static void Reset()
		{
			identities.Clear();
			refused.Clear();
		}

		/// <summary>Host API (not the SDK's): the logins held, as "provider token".</summary>
		public IEnumerable<string> Logins { get { foreach (var login in logins) yield return login.Key + " " + login.Value; } }

		public void AddLogin(string providerName, string token) { logins[providerName] = token; }

		/// <summary>The cached identity, or the one the pool gives to a login held.</summary>
		public void GetIdentityIdAsync(Action<AmazonCognitoIdentityResult<string>> callback)
		{
			var result = new AmazonCognitoIdentityResult<string>();
			foreach (string login in Logins)
				if (identityId == null && refused.Contains(login))
					result.Exception = new Model.NotAuthorizedException("Invalid login token.");
				else if (identityId == null && identities.ContainsKey(login))
					identityId = identities[login];
			if (identityId != null)
				result.Response = identityId;
			else if (result.Exception == null)
				result.Exception = new Amazon.Runtime.AmazonServiceException("The identity pool can't be reached.");
			callback(result);
		}

		public void ClearCredentials() { logins.Clear(); }

		public void ClearIdentityCache() { identityId = null; }
	}
}
