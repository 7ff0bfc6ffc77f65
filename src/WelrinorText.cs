using TMPro;
using UnityEngine;

/// <summary>
/// The base of the game's text components: it shows its text through the TextMesh Pro text on its object.
/// </summary>
public class WelrinorText : MonoBehaviour
{
	public TextMeshProUGUI textPro;

	protected void Awake()
	{
		if (textPro == null)
			textPro = GetComponent<TextMeshProUGUI>();
	}

	public void Set(string value)
	{
		if (textPro != null)
			textPro.text = value;
	}

	public string Get()
	{
		return textPro != null ? textPro.text : string.Empty;
	}

	public void SetMargin(Vector4 margin)
	{
		if (textPro != null)
			textPro.margin = margin;
	}
}
