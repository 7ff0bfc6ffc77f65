using System.Collections;
using System.IO;
using UnityEngine;
using Welrinor;

/// <summary>
/// Downloads the levels' configuration from the cloud and keeps it under the player's data folder, where GlobalData
/// reads it while loading from the cloud is allowed.
/// </summary>
public class LevelsConfigDownloader : WelrinorSingleton<LevelsConfigDownloader>
{
	const string CONFIG_FILE = "GameLevelsConfig.csv";

	public bool CanLoadFromCloud = true;

	string DownloadedPath
	{
		get { return Path.Combine(Application.persistentDataPath, CONFIG_FILE); }
	}

	public void Initialize()
	{
	}

	public void DownloadNow()
	{
		StartCoroutine(Download());
	}

	IEnumerator Download()
	{
		WWW www = new WWW(Communicator.LEVEL_CONFIG_FOLDER_PATH + CONFIG_FILE);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			WelrinorLog.Warn("LevelsConfigDownloader: download failed: " + www.error);
			yield break;
		}
		File.WriteAllText(DownloadedPath, www.text);
		WelrinorLog.Info("LevelsConfigDownloader: downloaded " + www.bytes.Length + " bytes");
	}

	/// <summary>
	/// The configuration downloaded last, or null when none was downloaded.
	/// </summary>
	public string GetDownloadedConfig()
	{
		return File.Exists(DownloadedPath) ? File.ReadAllText(DownloadedPath) : null;
	}
}
