/*
 * Shows and hides a panel through its tweener, and Close deactivates the tweener's object only
 * once the close tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using Welrinor;

public class BubbleThemeUI : MonoBehaviour 
{
	public PlaneTweener myTweener;

	public void Show()
	{
		gameObject.SetActive(true);
		myTweener.Show(null);
	}

	public void Close()
	{
		myTweener.Close(()=>
			{
				myTweener.gameObject.SetActive(false);
			});
	}
}
