// Stand-in for Unity's UI graphics (Graphic, Image) and the CanvasRenderer they draw through: plain data holders,
// never drawn. A cross-fade moves the renderer's alpha on the engine's clock.
using UnityEngine.UI;

namespace UnityEngine
{
	public class CanvasRenderer : Component
	{
		float from = 1f, to = 1f, start, duration;
		bool realTime;

		float Now { get { return realTime ? Time.unscaledTime : Time.time; } }

		public float GetAlpha() { return duration <= 0f ? to : Mathf.Lerp(from, to, (Now - start) / duration); }

		public void SetAlpha(float alpha) { Fade(alpha, 0f, false); }

		internal void Fade(float alpha, float seconds, bool ignoreTimeScale)
		{
			from = GetAlpha();
			to = alpha;
			realTime = ignoreTimeScale;
			start = Now;
			duration = seconds;
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.Fade(alpha, duration, ignoreTimeScale); }

		public Material material;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		Sprite shownInstead;

		public float fillAmount = 1f;
		public Sprite sprite;

		/// <summary>The sprite shown in place of <see cref="sprite"/> while set; reads as the sprite otherwise.</summary>
		public Sprite overrideSprite { get { return shownInstead != null ? shownInstead : sprite; } set { shownInstead = value; } }
	}
}
