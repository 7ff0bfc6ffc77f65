using UnityEngine;

namespace Welrinor
{
	public static class WelrinorUILib
	{
		/// <summary>
		/// Screens by their shape: a tablet's 4:3 or squarer, a phone's up to 16:9, and taller phones.
		/// </summary>
		public enum ARRange
		{
			IPAD,
			IPHONE,
			MORE_IPHONE
		}

		static float lerpResolution = -1f;

		static float AspectRatio
		{
			get { return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height)); }
		}

		public static ARRange ScreenAspectRatio
		{
			get { return AspectRatio <= 4f / 3f + 0.01f ? ARRange.IPAD : AspectRatio <= 16f / 9f + 0.01f ? ARRange.IPHONE : ARRange.MORE_IPHONE; }
		}

		/// <summary>
		/// An iPhone of the iPhone X's tall 19.5:9 screen, whose notch and rounded corners layouts keep clear of.
		/// </summary>
		public static bool IsIphoneX()
		{
			return Application.platform == RuntimePlatform.IPhonePlayer && AspectRatio >= 19.5f / 9f - 0.01f;
		}

		/// <summary>
		/// Where the screen's aspect ratio stands between a 4:3 tablet (0) and a tall phone of 9:19.5 or more (1);
		/// layouts lerp between their two designs by it. Worked out once, or again when asked to refresh.
		/// </summary>
		public static float GetMyLerpResolution(bool refresh = false)
		{
			if (refresh || lerpResolution < 0)
			{
				lerpResolution = Mathf.Clamp01((AspectRatio - 4f / 3f) / (19.5f / 9f - 4f / 3f));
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
