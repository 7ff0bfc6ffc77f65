/*
 * Static wrappers run and stop coroutines on the singleton instance, returning null or false when
 * none exists; the instance stops all its coroutines when the app quits.
 */
using System.Collections;
using UnityEngine;
using Welrinor;

[System.Obsolete ("Not using as of now")]
public class WelrinorCoroutineManager : WelrinorSingleton <WelrinorCoroutineManager>
{
	public void Initialize () {
	}

	protected override void AppIsQuiting () {
		base.AppIsQuiting ();

		StopAllCoroutines ();
	}

	public static Coroutine StartCo (IEnumerator co) {
		if (HasInstance) {
			return Instance._StartCo (co);
		}
		return null;
	}

	public static bool StopCo (Coroutine co) {
		if (HasInstance) {
			return Instance._StopCo (co);
		}

		return false;
	}

	Coroutine _StartCo (IEnumerator co) {
		return StartCoroutine (co);
	}

	bool _StopCo (Coroutine co) {
		// A null handle is ignored and reported as false.
		if (co != null) {
			StopCoroutine (co);
			return true;
		}

		return false;
	}
}
