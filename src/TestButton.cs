/*
 * Puts a persistent on-screen toggle between test and real mode. Start sends an analytics
 * campaign-view hit, loads the saved flag and applies it. Each click flips the flag, unlocks every
 * level with score 0 and applies the flag again.
 */
using UnityEngine;
using Welrinor;

public class TestButton : MonoBehaviour {

	private bool isTest;

	void Start() {
		SendCampaignHit();
        isTest = WelrinorPlayerPrefs.GetBool("test", isTest);
		DontDestroyOnLoad(this.gameObject);
		Refresh();
	}

    void SendCampaignHit() {
	    SA.Analytics.Google.Manager.Client.CreateHit(SA.Analytics.Google.HitType.CampaignView);
	    SA.Analytics.Google.Manager.Client.SetCampaignSource("source");
	    SA.Analytics.Google.Manager.Client.SetCampaignName("campaign");
	    SA.Analytics.Google.Manager.Client.Send();
    }

	void UrlParamTest() {
		WelrinorStringLib.RandomizeDaily("http://myphoto.com?hello=1243&apple=bcd.com");
		WelrinorStringLib.RandomizeDaily("http://myphoto.com?hello&");
		WelrinorStringLib.RandomizeDaily("http://game.example/ref/configV2.txt");
	}

	/// <summary>
	/// Pushes the flag into AppConfig.TEST and saves it, so the choice survives restarts.
	/// </summary>
	void Refresh() {
		AppConfig.TEST = isTest;
        WelrinorPlayerPrefs.SetBool ("test", isTest);
    }

	void UnlockAllLevels() {
		// The bound is inclusive, so levels 0 through MAXLEVEL are unlocked.
		for(int i = 0; i <= BranchPairSetup.MAXLEVEL; i++) {
			LevelPlayerPrefs.SetScore(i, 0);
			LevelPlayerPrefs.SetUnlock(i);
		}
	}

    void OnGUI () {
        if (GUI.Button (new Rect (10, 10, Screen.width / 8, Screen.height / 16), isTest ? "TEST" : "REAL")) {
            isTest = !isTest;
            UnlockAllLevels();
            Refresh();
        }
	}

}
