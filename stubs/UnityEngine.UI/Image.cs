// Stand-in for Unity's UI image: a plain data holder, never drawn.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public float fillAmount = 1f;
	}
}
