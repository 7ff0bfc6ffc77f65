using UnityEngine;

namespace Welrinor
{
	public static class WelrinorUILib
	{
		static float lerpResolution = -1f;

		/// <summary>
		/// Where the screen's aspect ratio stands between a 4:3 tablet (0) and a tall phone of 9:19.5 or more (1);
		/// layouts lerp between their two designs by it. Worked out once, or again when asked to refresh.
		/// </summary>
		public static float GetMyLerpResolution(bool refresh = false)
		{
			if (refresh || lerpResolution < 0)
			{
				float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
				lerpResolution = Mathf.Clamp01((ratio - 4f / 3f) / (19.5f / 9f - 4f / 3f));
			}
			return lerpResolution;
		}

		/// <summary>
		/// A sprite of the whole texture, pivoted on its centre.
		/// </summary>
		public static Sprite SpriteFromTexture2d(Texture2D texture)
		{
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
	}
}
