/*
 * Offers three buttons for checking the level configuration. One starts a cloud download of it,
 * one reloads level data with cloud loading turned off, and one copies the config bundled in
 * Resources over a local mirror file, first backing up the old file with a timestamp suffix. Awake
 * limits logging to errors so these runs stay readable.
 */
using UnityEngine;
using Welrinor;
using System.IO;

public class TestLevelsCloudConfig : MonoBehaviour {

    private string url { get { return "https://s3.amazonaws.com/levels.example/ref/GameLevelsConfig.csv"; } }
    public string localFilePath = "/Users/devuser/Development/AWS/S3/";

    private void DownloadNow() {
        WelrinorSingleton<LevelsConfigDownloader>.Instance.DownloadNow();
    }

    private void TestLocalNow() {
        // Cloud loading is turned off only for this load and then set to true again, whatever its
        // earlier value.
        WelrinorSingleton<LevelsConfigDownloader>.Instance.CanLoadFromCloud = false;
        GlobalData.LoadLevelData ();
        WelrinorSingleton<LevelsConfigDownloader>.Instance.CanLoadFromCloud = true;
    }

    private string LoadFromResources() {
        // TextAsset.ToString returns the asset's text, so the bundled CSV is compared as one
        // string.
        return (Resources.Load("MapData/GameLevelsConfig", typeof(TextAsset)) as TextAsset).ToString();
    }

    void Awake () {
        WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.Error);
    }

    private void CopyToS3() {
        Debug.LogWarning("-----COPYING-----");
        string path = GetFilePath();
        string sLocal = LoadFromResources();
        string sCloud = File.ReadAllText(path);
        if(sLocal == sCloud) {
            Debug.LogWarning("Local files are same. No need to copy: " + path);
        } else {
            // The backup goes beside the file as path + "- " + a yyMMddHHmmss stamp in invariant
            // culture, then the bundled text overwrites the original.
            string timestamp = System.DateTime.Now.ToString("yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            Debug.LogWarning("Backing original file to : " + path + "- " + timestamp);
            File.Copy(path, path + "- " + timestamp);
            Debug.LogWarning("Copying to : " + path);
            File.WriteAllText(path, sLocal);
        }
        Debug.LogWarning("----------");
    }

    private string GetFilePath() {
        // Turns the download address into a local path by replacing its scheme-and-host prefix
        // with localFilePath.
        return url.Replace("http://", localFilePath).Replace("https://s3.amazonaws.com/", localFilePath);
    }

    private void OnGUI() {
        if(GUI.Button(new Rect(10, 0, 100, 40), "TestCloudnow"))
			DownloadNow();
		if(GUI.Button(new Rect(10, 50, 100, 40), "TestLocalNow"))
			TestLocalNow();
        if(GUI.Button(new Rect(10, 110, 100, 40), "CopyS3Local"))
            CopyToS3();
    }

}
