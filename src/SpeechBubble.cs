/*
 * Shows a bubble with a random emote, then closes it after VISIBLE_DELAY seconds through the
 * tween's CloseDisable.
 */
using UnityEngine;
using System.Collections;

public class SpeechBubble : MonoBehaviour {

	public  const float VISIBLE_DELAY = 1.2f;
	[SerializeField] TweenMeNonUI tweenMe;

	[SerializeField] Sprite[]	emotesSprites;
	[SerializeField] SpriteRenderer	emoteRenderer;

	public void Show ()
	{
		gameObject.SetActive (true);
		emoteRenderer.sprite = Welrinor.WelrinorRandom.pickRandom (emotesSprites);
		tweenMe.Show ();
		StartCoroutine (Delay ());
	}

	public void Hide()
	{
		tweenMe.CloseDisable ();
	}

	void OnDisable(){
		// Stops a pending Delay, so a bubble disabled early gets no late Hide.
		StopAllCoroutines();
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds (VISIBLE_DELAY);
		Hide ();
	}
}
