/*
 * A recorder singleton whose status properties all return false and whose actions do nothing, so
 * callers always see no recording; RefreshPause still runs the base logic before the empty
 * Initialize.
 */
using UnityEngine;
using Welrinor;

public class WelrinorIosRecorder : WelrinorSingleton<WelrinorIosRecorder> 
{
	public bool IsRecording
	{
		get
		{
			return false;
		}
	}

	public bool ShouldRecord
	{
		get
		{
			return false;
		}
	}

	public bool HasRecording
	{
		get
		{
			return false;
		}
	}

	public bool CanRecord
	{
		get
		{
			return false;
		}
	}

	protected override void RefreshPause ()
	{
		base.RefreshPause ();
		Initialize ();
	}

	public void Initialize ()
	{
	}

	public void StartRec()
	{
	}

	public void StopRec()
	{
	}

	public void ShareRec()
	{
	}
}
