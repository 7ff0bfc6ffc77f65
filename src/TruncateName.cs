using UnityEngine;

/// <summary>
/// Keeps a player's name, in the WelrinorText beside it, short enough for its label: a longer one is cut and ends in "..".
/// </summary>
public class TruncateName : MonoBehaviour
{
	public int maxLength = 12;

	public void Refresh()
	{
		WelrinorText text = GetComponent<WelrinorText>();
		string name = text.Get();
		if (name != null && name.Length > maxLength)
			text.Set(name.Substring(0, maxLength) + "..");
	}
}
