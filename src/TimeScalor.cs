using UnityEngine;
using Welrinor;

/// <summary>
/// Pauses the game's scaled time while a dialog is open, and lets it run again.
/// </summary>
public class TimeScalor : WelrinorSingleton<TimeScalor>
{
	public void StopTime()
	{
		Time.timeScale = 0f;
	}

	public void StartTime()
	{
		Time.timeScale = 1f;
	}
}
