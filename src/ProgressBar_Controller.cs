using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A progress bar: its fill image shows CurValue out of MaxRange.
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
	public Image fillImage;
	float maxRange = 1f;
	float curValue;

	public float MaxRange
	{
		get { return maxRange; }
		set { maxRange = value; Refresh(); }
	}

	public float CurValue
	{
		get { return curValue; }
		set { curValue = value; Refresh(); }
	}

	void Refresh()
	{
		fillImage.fillAmount = Mathf.Clamp01(curValue / maxRange);
	}
}
