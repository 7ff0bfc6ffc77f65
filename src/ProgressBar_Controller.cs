using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar filled to its current value, a fraction from 0 to 1 (more shows full).
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
	public Image fillImage;

	/// <summary>
	/// What a full bar stands for.
	/// </summary>
	public float MaxRange { get; set; }

	public float CurValue
	{
		get { return fillImage.fillAmount; }
		set { fillImage.fillAmount = Mathf.Clamp01(value); }
	}
}
