// Stand-in for the TextMesh Pro plug-in's UI text: a plain holder of the text and how it is drawn.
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
}
