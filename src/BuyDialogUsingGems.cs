/*
 * Shows a gem-priced purchase dialog and reports the outcome through Result. Show fills in the
 * texts, keeps the cost and animates the dialog in. Purchased tries to subtract that cost through
 * CoinManager and reports true, or opens the diamond shop popup if the subtraction fails. Closed
 * reports false, animates out and destroys the object once the move-out time has passed.
 */
using System;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[Obsolete("to deprecate")]
public class BuyDialogUsingGems : MonoBehaviour
{
	public Text banner;
	public Text heading;
	public Text description;
	public Text cost;
	int costValue;

	private GEAnim myAnim;

	/// <summary>
	/// Starts as an empty lambda, so Closed and Purchased can call it without a null check.
	/// </summary>
	public Action<bool> Result = (a) => {}; //this is what we will do on completion

	void Awake()
	{
		myAnim = GetComponent<GEAnim>();
	}

	public void Show(string banner, string heading, string description, int cost)
	{
		this.banner.text = banner;
		this.heading.text = heading;
		this.description.text = description;
		costValue = cost;
		this.cost.text = WelrinorStringLib.getNumberString(cost, true);
		myAnim.MoveIn();
	}

	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}

	public void Closed()
	{
		Result(false);
		myAnim.MoveOut();
		LeanTween.delayedCall(gameObject, myAnim.m_MoveOut.Time, () =>
		{
			Destroy(gameObject);
		});
		gameObject.SetActive(false);
	}

	public void Purchased()
	{
		if (CoinManager.Instance.Subtract(costValue))
		{
			Result(true);
		}
		else
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP);
		}
	}
}
