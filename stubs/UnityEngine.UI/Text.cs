// Stand-in for Unity's legacy UI text: a plain holder of its text, never drawn.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
	}
}
