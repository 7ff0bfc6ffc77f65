// The host's part of a start, as the Unity player does it: scene 0 holds the Loader, scene 3 the home canvas; frames
// run until the Loader has finished and destroyed itself. The saved data stays in one folder, so a second start is
// not a new install.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Player.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BubbleShooter"));
		Player.RegisterScene(3, () => new GameObject("HomeCanvas", typeof(HomeCanvas)));

		Loader loader = new GameObject("Loader", typeof(Loader)).GetComponent<Loader>();
		Debug.Log("New installation: " + loader.IsNewInstallation);

		bool started = Player.RunUntil(() => loader == null, 60f);
		HomeCanvas home = UnityEngine.Object.FindObjectOfType<HomeCanvas>();
		Debug.Log("Home screen shown: " + (home != null) + " at " + Time.time.ToString("0.00") + " s");
		Player.Quit();
		return started && home != null ? 0 : 1;
	}
}
