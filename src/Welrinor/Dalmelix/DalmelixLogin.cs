/*
 * Signs the user in to a Cognito identity with a Facebook or Google token. On success it activates
 * Dalmelix; if the service rejects the login it logs out and later tries again. The file also
 * holds the request and response types for loading and saving scores. These serialize through
 * WelrinorJsonConvert with null fields left out, and their CleanUp methods turn empty strings and
 * empty lists into null so those fields are dropped from the JSON.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welrinor.Dalmelix
{
    /// <summary>
    /// Singleton that turns a Facebook or Google token into a Cognito identity and, once one is
    /// obtained, activates Dalmelix. IsLoggedIn is set only after an identity id has come back.
    /// </summary>
    public class DalmelixLogin : WelrinorSingleton<DalmelixLogin>
    {
        public bool IsLoggedIn;

        public string CognitoId = string.Empty;
        public RegionEndpoint Region = RegionEndpoint.USEast1;
        CognitoAWSCredentials _cognitoCredentials;
        /// <summary>
        /// The credentials object is created on first access from the Dalmelix identity pool and
        /// Region. Logout discards it, so the next access builds a new one, and any change to
        /// Region only takes effect at that point.
        /// </summary>
        public CognitoAWSCredentials CognitoCredentials
        {
            get
            {
                if (_cognitoCredentials == null)
                {
                    _cognitoCredentials = new CognitoAWSCredentials(WelrinorSingleton<Dalmelix>.Instance.IdentityPoolId, Region);
                }
                return _cognitoCredentials;
            }
        }
        public AWSCredentials Credentials
        {
            get
            {
                return CognitoCredentials;
            }
        }
        /// <summary>
        /// Holds the id of the pending retry tween. It is cancelled whenever a new result arrives,
        /// so each failure schedules a new retry without stacking up duplicates.
        /// </summary>
        int? getCognitoTween;

        void Activate()
        {
            if (IsLoggedIn)
                return;
            GetCognitoId();
        }

        /// <summary>
        /// Each retry passes on Mathf.Max(30, 2 * delay) as the next delay. Starting from the
        /// default of 2 s: the first failure waits 2 s, the next call uses 30 s, then 60 s, then
        /// 120 s, and so on.
        /// </summary>
        void GetCognitoId(float delay = 2f)
        {
            WelrinorLog.Info("DalmelixLogin.GetCognitoId");
            CognitoCredentials.GetIdentityIdAsync((AmazonCognitoIdentityResult<string> result) =>
            {
                if (getCognitoTween.HasValue)
                    LeanTween.cancel(getCognitoTween.Value);

                if (result.Exception != null)
                {
                    // No retry is scheduled for a not-authorized exception. IsAccessException has
                    // already started ReAuthenticate in that case.
                    if (IsAccessException(result.Exception))
                        return;

                    WelrinorLog.Error(result.Exception.GetType() + " : Cognito GetIdentityIdAsync: " + result.Exception.Message);
                    getCognitoTween = LeanTween.delayedCall(gameObject, delay, () =>
                    {
                        GetCognitoId(Mathf.Max(30f, 2f * delay));
                    }).id;
                }
                else
                {
                    // On success the identity id is stored and IsLoggedIn is set before Dalmelix
                    // is activated.
                    CognitoId = result.Response;
					WelrinorLog.Warn("Cogo User Id: " + CognitoId);
                    IsLoggedIn = true;
                    WelrinorSingleton<Dalmelix>.Instance.Activate();
                }
            });
        }

        /// <summary>
        /// Any non-null exception is logged. Only an exception whose exact type is
        /// NotAuthorizedException starts re-authentication and returns true; because the check
        /// compares GetType directly, subclasses do not match.
        /// </summary>
        public bool IsAccessException(Exception ex){
            if (ex == null)
                return false;

            WelrinorLog.Exception(ex,this);
            if (ex.GetType() == typeof(Amazon.CognitoIdentity.Model.NotAuthorizedException)){
                WelrinorSingleton<DalmelixLogin>.Instance.ReAuthenticate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancelling every tween on this object also removes a pending Cognito retry. The new
        /// login runs 1.5 s later, timed independently of the time scale.
        /// </summary>
        void ReAuthenticate(){
            Debug.LogWarning("logging out");
            LeanTween.cancel(gameObject);
            Logout();
            LeanTween.delayedCall(gameObject, 1.5f, () =>
            {
                ReLogin();
            }).setIgnoreTimeScale(true);
        }

        protected override void AppIsQuiting()
        {
            base.AppIsQuiting();
            LeanTween.cancel(gameObject);
        }

        enum MyLoginStyle
        {
            ANONYMOUS,
            FACEBOOK,
            GOOGLE
        }

        MyLoginStyle myLogin;


        /// <summary>
        /// Logins to Dalmelix cloud using facebook.
        /// </summary>
        /// <param name="userChanged">If set to <c>true</c> logs out of the account that was logged in and logs in again. You should normally have this at false.</param>
        public void LoginFacebook(bool userChanged=false)
        {
            // Logging out first empties the credentials, so the new token is added to a newly
            // created credentials object.
            if (userChanged)
                Logout();

            // When Dalmelix is disabled the call is a no-op and myLogin keeps its previous value.
            if (WelrinorSingleton<Dalmelix>.Instance.ENABLED)
            {
                myLogin = MyLoginStyle.FACEBOOK;
                CognitoCredentials.AddLogin("graph.facebook.com", WelrinorSingleton<FacebookManager>.Instance.TokenString);
                Activate();
            }
        }

        public void LoginGoogle()
        {
            if (WelrinorSingleton<Dalmelix>.Instance.ENABLED)
            {
                myLogin = MyLoginStyle.GOOGLE;
                CognitoCredentials.AddLogin("accounts.google.com", SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken);
                Activate();
            }
        }

        int reLoginCnt;
        /// <summary>
        /// The counter is increased before the check and is not reset anywhere in this class. As a
        /// result, only the first two calls attempt a login; the third and later calls return at
        /// once. ANONYMOUS, the enum's default value, does nothing.
        /// </summary>
        void ReLogin()
        {
            WelrinorLog.Warn("--ReLogin--");
            reLoginCnt++;
            if (reLoginCnt >= 3)
                return;

            switch (myLogin)
            {
                case MyLoginStyle.ANONYMOUS:
                    break;
                case MyLoginStyle.FACEBOOK:
                    LoginFacebook();
                    break;
                case MyLoginStyle.GOOGLE:
                    LoginGoogle();
                    break;
            }
        }

        /// <summary>
        /// Local credentials and the cached identity are cleared and the object is dropped first,
        /// then the cloud is logged out, IsLoggedIn is cleared, and Dalmelix is told that the user
        /// logged out.
        /// </summary>
        public void Logout()
        {
			WelrinorLog.Warn("Logging out from Dalmelix");
			CognitoCredentials.ClearCredentials();
			CognitoCredentials.ClearIdentityCache();
            _cognitoCredentials = null;

            WelrinorSingleton<DalmelixCloud>.Instance.Logout();
            IsLoggedIn = false;
            WelrinorSingleton<Dalmelix>.Instance.UserLoggedOut();
        }
    }

    public class SocialKey
    {
        public string SocialId { get; set; }
        public string GameId { get; set; }

        public SocialKey()
        {
        }

        public SocialKey(string socialId, string gameId)
        {
            SocialId = socialId;
            GameId = gameId;
        }
    }

    public class LoadScoreRequest
    {
        public string GameId { get; set; }
        /// <summary>
        /// The user logged in to dalmelix as anonymous user. Load his scores.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// SocialIds of people we have on social media
        /// </summary>
        public List<string> SocialIds { get; set; }
        public List<SocialKey> CrossPromoIds { get; set; }

        /// <summary>
        /// GameId is taken from the Dalmelix singleton at construction time.
        /// </summary>
        public LoadScoreRequest()
        {
            UserId = null;
            SocialIds = null;
            CrossPromoIds = null;
            GameId = WelrinorSingleton<Dalmelix>.Instance.GameId;
        }



        /// <summary>
        /// Returns true if UserId is non-empty or either list has at least one entry. GameId alone
        /// does not count as something to load.
        /// </summary>
        public bool HasAnythingToLoad()
        {

            if (!string.IsNullOrEmpty(UserId))
                return true;
            else if (SocialIds != null && SocialIds.Count > 0)
                return true;
            else if (CrossPromoIds != null && CrossPromoIds.Count > 0)
                return true;
            else 
                return false;

        }

        /// <summary>
        /// Because nulls are left out of the JSON, an empty SocialIds list, for example, becomes
        /// null here and its key disappears from the serialized request.
        /// </summary>
        public void CleanUp()
        {

            if (string.IsNullOrEmpty(GameId))
                GameId = null;

            if (string.IsNullOrEmpty(UserId))
                UserId = null;


            if (SocialIds != null)
            {
                if (SocialIds.Count == 0)
                    SocialIds = null;
            }

            if (CrossPromoIds != null)
            {
                if (CrossPromoIds.Count == 0)
                    CrossPromoIds = null;
            }

        }

        public string ToJson()
        {
            // Requests are serialized without indentation, while the response types use indented
            // output.
            return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.None, string.Empty);
        }
    }

    public class LoadScoreResponse
    {
        public List<DalmelixSocialMap> SocialMaps { get; set; }
        public List<DalmelixScore> Scores { get; set; }
        public List<DalmelixUserData> CrossUserData { get; set; }
        public DalmelixUserData MyUserData { get; set; }

        public LoadScoreResponse()
        {
        }

        public string ToJson()
        {
            return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.Indented, string.Empty);
        }
    }

    public class SaveScoreRequest
    {
        public string GameId { get; set; }
        public string UserId { get; set; }
        public List<DalmelixSocialMap> SocialMaps { get; set; }
        public List<DalmelixScore> Scores { get; set; }
        public DalmelixUserData MyData { get; set; }
        /// <summary>
        /// GameId and UserId come from the Dalmelix singleton when the object is built, so they
        /// reflect that moment, not the time it is sent.
        /// </summary>
        public SaveScoreRequest()
        {
            GameId = WelrinorSingleton<Dalmelix>.Instance.GameId;
            UserId = WelrinorSingleton<Dalmelix>.Instance.UserId;
            SocialMaps = null;
            Scores = null;
            MyData = null;
        }

        /// <summary>
        /// Only SocialMaps and Scores count as data to save. A request that carries only MyData
        /// returns false.
        /// </summary>
        public bool HasDataToSave()
        {
            return (SocialMaps != null && SocialMaps.Count > 0) || (Scores != null && Scores.Count > 0);
        }

        public void CleanUp()
        {

            if (string.IsNullOrEmpty(GameId))
                GameId = null;

            if (string.IsNullOrEmpty(UserId))
                UserId = null;


            if (SocialMaps != null)
            {
                if (SocialMaps.Count == 0)
                    SocialMaps = null;
            }

            if (Scores != null)
            {
                if (Scores.Count == 0)
                    Scores = null;
            }

        }

        public string ToJson()
        {
            return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.None, string.Empty);
        }
    }

    public class SaveScoreResponse
    {
        public List<DalmelixSocialMap> SocialMaps { get; set; }
        public List<DalmelixScore> Scores { get; set; }
        /// <summary>
        /// The flag is nullable, so it stays null when the response does not include it.
        /// </summary>
        public Nullable<bool> MyDataSaved { get; set; }
        public SaveScoreResponse()
        {
        }
        public string ToJson()
        {
            return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.Indented, string.Empty);
        }
    }
}
