using UnityEngine;

public class WelrinorFacebookTest : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Turns on all logging so that the Facebook initialization can be followed in the log.
        WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.ALL);
        Welrinor.WelrinorSingleton<FacebookManager>.Instance.Initialize();
    }
	
	// Update is called once per frame
	void Update () {
	}
}
