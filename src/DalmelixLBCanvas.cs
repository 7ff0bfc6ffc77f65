using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The cloud leaderboard's screen. DataRefreshed tells that its data (the player's photo among it) changed.
/// </summary>
public class DalmelixLBCanvas : WelrinorSingletonSafe<DalmelixLBCanvas>
{
	public static event Action DataRefreshed;

	Texture2D myPhoto;

	/// <summary>
	/// The player's own photo, once the leaderboard has loaded it.
	/// </summary>
	public Texture2D MyPhoto
	{
		get { return myPhoto; }
		set
		{
			myPhoto = value;
			if (DataRefreshed != null)
				DataRefreshed();
		}
	}
}
