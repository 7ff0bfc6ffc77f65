using UnityEngine;

/// <summary>
/// The hanger on a shop item that shows its sale, such as "50%".
/// </summary>
public class SaleItem : MonoBehaviour
{
	public WelrinorText discountText;

	/// <summary>
	/// Shows the hanger with the percentage, or hides it when there is no discount.
	/// </summary>
	public void SetSale(int percentage)
	{
		discountText.Set(percentage + "%");
		gameObject.SetActive(percentage > 0);
	}
}
