// Stand-in for the TextMesh Pro plug-in's UI and world texts: plain holders of the text and how it is drawn.
using UnityEngine;

namespace TMPro
{
	public class TextMeshProUGUI : MonoBehaviour
	{
		public string text = "";
		public Color color;
		public Material fontSharedMaterial;
		public Vector4 margin;

		public void UpdateMeshPadding() { }
	}

	/// <summary>TextMesh Pro's text in the world (not on a canvas): a plain holder of the text and its direction.</summary>
	public class TextMeshPro : MonoBehaviour
	{
		public string text = "";
		public bool isRightToLeftText;
	}
}
