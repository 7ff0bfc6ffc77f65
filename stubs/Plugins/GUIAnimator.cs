// Stand-in for the GUI Animator plug-in's GEAnim: a UI element that moves onto the screen and off it again; it keeps
// where it stands (never drawn), and its move-out setting holds how long that move takes.
using System;
using UnityEngine;

public class GEAnim : MonoBehaviour
{
	[Serializable]
	public class Move
	{
		public float Time = 1f;
	}

	public Move m_MoveOut;

	/// <summary>Host API (not the plug-in's): on the screen, after MoveIn and until MoveOut.</summary>
	public bool IsIn { get; private set; }

	public void MoveIn() { IsIn = true; }

	public void MoveOut() { IsIn = false; }
}
