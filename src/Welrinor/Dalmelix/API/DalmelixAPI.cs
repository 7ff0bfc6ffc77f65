/*
 * A singleton that stores the game id, API key and logging and test flags, and then initializes
 * the identifier, device manager and purchase validator singletons in that order. The Initialize
 * overloads all lead to the six-argument form. CallLambda is a coroutine that posts JSON to a path
 * under a fixed base URL and reports the result through a callback. It sends the stored key in the
 * x-api-key header, so Initialize has to run before any call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Welrinor.Dalmelix.API{
	public class DalmelixAPI : WelrinorSingleton<DalmelixAPI> {
		const string DALMELIX_API_PATH = "https://api.service.example/prod/";
		public string DalmelixGameId;
		string WelrinorAPIKey;
		public bool isTest;
		public bool enableLogging;

		const float CLIENT_TIMEOUT = 20;

		public void Initialize(){
			// Game id and key come from the saved settings and are trimmed, so stray whitespace
			// around them never reaches the request header.
			Initialize(DalmelixAPISetting.getGameId().Trim(),
				DalmelixAPISetting.getAPIKey().Trim(),
				DalmelixAPISetting.isLogging(),
				DalmelixAPISetting.isTesting());
		}

		public void Initialize(string gameId, string apiKey, bool enableLogging, bool isTesting){
			Initialize(gameId, apiKey, null, null, enableLogging, isTesting);
		}

		public void Initialize(string gameId, string apiKey, string accessKeyId, string accessKey, bool enableLogging, bool isTesting){
			DalmelixGameId = gameId;
			WelrinorAPIKey = apiKey;
			this.enableLogging = enableLogging;
			isTest = isTesting;

			WelrinorSingleton<WelrinorIdentifiers>.Instance.Initialize ();
            WelrinorSingleton<DalmelixAPIUserDeviceManager>.Instance.Initialize();
            WelrinorSingleton<DalmelixPurchaseValidator>.Instance.Initialize();
		}

		public void Log(string message){
			if (enableLogging)
				Debug.Log (message);
		}

		/// <summary>
		/// This has to be run with StartCoroutine. The callback fires once per call with one of
		/// three results: (false, the request's error text), (false, "TIMEOUT"), or (true, the
		/// response body).
		/// </summary>
		public IEnumerator CallLambda(string apiPath, string json, System.Action<bool,string> callback)
		{
			apiPath = DALMELIX_API_PATH + apiPath;

			Log ("Dalmelix API executing: " + apiPath);

			var start = Time.unscaledTime;
			bool timeout = false;
			var apiUri = new Uri (apiPath);
			var headers = new Dictionary<string, string>();
			headers.Add("Content-Type","application/json; charset=utf-8");
			headers.Add("Host",apiUri.Host);
			headers.Add("x-api-key",WelrinorAPIKey);

			using (WWW w = new WWW (apiPath, Encoding.UTF8.GetBytes(json), headers)) {
				// The loop polls once per frame and measures with unscaled time, so a time scale
				// of zero does not stop the timeout clock. For example, a request started at 5.0 s
				// that is still pending at 25.1 s sets the flag, and the loop exits after one more
				// yield.
				while (!w.isDone && !timeout) {
					if (	Time.unscaledTime - start > CLIENT_TIMEOUT )
						timeout = true;
					yield return null;
				}

				if(!timeout){

					yield return w;

					// On an error, the failure is reported to Google Analytics and Firebase and
					// logged as a warning, and only then is the callback invoked.
					if (!string.IsNullOrEmpty (w.error)) {
						WelrinorGoogleAnalytics.Client.SendEventHit(
							"LambdaError"
							,apiPath
							,w.error
							,-1
							,json
						);
						WelrinorFirebaseAnalytics.SendCloudAPIError(apiPath,json,w.error);

						WelrinorLog.Warn ("Lambda: " + w.error + " at " + apiPath);
						callback.Invoke (false, w.error);
					} else {
						Log ("Lambda Result: " + w.text);
						callback.Invoke (true, w.text);
					}
				}else{
					callback.Invoke (false,"TIMEOUT");
				}
				w.Dispose();
			}
		}
	}
}
