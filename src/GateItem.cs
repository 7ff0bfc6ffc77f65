/*
 * Gate marker on the level map. SetMyIndex places it at mapYpos, and if its index is the first
 * locked or the currently unlocking gate region, it spawns a wall. It then keeps the banner text
 * current on max-level updates. When that region is unlocking, it hands ShowAdPopup a callback
 * that opens the wall. Opening waits 1 s and starts the wall animators. When the animation-end
 * listener reports index 0, the gate hides itself and runs the function ShowAdPopup returned.
 */
using System;
using rowIds = Google2u.Localization.rowIds;
using UnityEngine.Events;
using UnityEngine;
using System.Collections;
using TMPro;

[ExecuteInEditMode]
public class GateItem : MonoBehaviour
{
	public int myIndex;

	public bool showNow = false;
	[SerializeField] private float mapYpos = 18.5f;
	public void SetMyIndex(int index)
	{
		myIndex = index;
		SetClosedGateWall ();
	}
	
	/// <summary>
	/// Holds what SetUnlockingFunction returned; it is invoked only after the gate hides in
	/// OpenGate.
	/// </summary>
	Action onUnlock = null;
	void SetClosedGateWall()
	{
		transform.localPosition = new Vector3 (0f, mapYpos, 0f);

        if (Welrinor.WelrinorSingleton<UnlockManager>.Instance.GetFirstLockedGateRegion () == myIndex || Welrinor.WelrinorSingleton<UnlockManager>.Instance.GetUnlockingGateRegion () == myIndex)
        {
        	var wall = Instantiate (SpriteLoader.Instance.effects.gateWall);
			wall.transform.SetParent (transform, false);

			wall.SetActive(true);

			LevelPlayerPrefs.OnMaxLevelUpdate -= OnMaxLevelUpdate;
			LevelPlayerPrefs.OnMaxLevelUpdate += OnMaxLevelUpdate;
			UpdateBannerText();

			if (Welrinor.WelrinorSingleton<UnlockManager>.Instance.AmUnlocking (myIndex))
				onUnlock = ShowAdPopup.Instance.SetUnlockingFunction(() => StartCoroutine(OpenGateWall(wall)));
        }
	}

	void UpdateBannerText()
	{
		var textMesh = this.GetComponentInChildren<TextMeshPro>();
		if (textMesh != null)
		{
			// Levels needed for this gate: index 2 with a WORLD_SIZE of 20 would give 60.
			int required = (myIndex + 1) * UnlockManager.WORLD_SIZE;
			string unlockText = TextStrings.GetFmt(rowIds.ID_WORLD_UNLOCK, required);
			if (TextStrings.IsRTL)
				unlockText = unlockText.ValidateRTL();
			
			textMesh.text = required == BranchPairSetup.MAXLEVEL ? TextStrings.Get(rowIds.ID_COMING_SOON) : unlockText;
			textMesh.isRightToLeftText = TextStrings.IsRTL;

			// The third grandchild under the first child chain is shown only on the coming-soon
			// gate.
			transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(required == BranchPairSetup.MAXLEVEL);
		}
	}

	IEnumerator OpenGateWall(GameObject wall)
	{
		AnimationEventListener animationEvent = wall.GetComponentInChildren<AnimationEventListener>();
		// Removing before adding keeps one OpenGate listener even if the coroutine starts again.
		animationEvent.onAnimationEnd.RemoveListener(OpenGate);
		animationEvent.onAnimationEnd.AddListener(OpenGate);

		yield return new WaitForSeconds(1f);
		Animator[] animators = wall.GetComponentsInChildren<Animator>();
		// Expects at least two Animators in the wall: the first gets the trigger, and the second
		// is switched on.
		animators[0].SetTrigger("openGate");
		animators[1].enabled = true;
	}

	public void OpenGate(int animIndex)
	{
		if(animIndex == 0)
		{
			gameObject.SetActive(false);
        	if (onUnlock != null)
        		onUnlock();
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
        // Disabling the gate always turns touch scrolling back on.
        TouchScroller.Enabled = true;
	}

	void OnDestroy()
	{
		LevelPlayerPrefs.OnMaxLevelUpdate -= OnMaxLevelUpdate;
	}

	void OnMaxLevelUpdate()
	{
		UpdateBannerText();
	}
}
