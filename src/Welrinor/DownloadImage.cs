using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// Downloads pictures from the web; a picture asked to be kept is handed on again without a second download.
	/// </summary>
	public class DownloadImage : WelrinorSingleton<DownloadImage>
	{
		readonly Dictionary<string, Texture2D> kept = new Dictionary<string, Texture2D>();

		public void Initialize()
		{
		}

		/// <summary>
		/// Forgets the pictures it kept.
		/// </summary>
		public void Clear()
		{
			kept.Clear();
		}

		/// <summary>
		/// Hands the downloaded texture to onDownloaded, or null when the download fails.
		/// </summary>
		public void Download(string url, Action<Texture2D> onDownloaded, bool keep)
		{
			Texture2D texture;
			if (kept.TryGetValue(url, out texture) && texture != null)
				onDownloaded(texture);
			else
				StartCoroutine(Downloading(url, onDownloaded, keep, false));
		}

		/// <summary>
		/// As Download, but a download that is not a picture (Unity's 8 by 8 error texture) also gives null.
		/// </summary>
		public void DownloadValid(string url, Action<Texture2D> onDownloaded, bool keep)
		{
			StartCoroutine(Downloading(url, onDownloaded, keep, true));
		}

		IEnumerator Downloading(string url, Action<Texture2D> onDownloaded, bool keep, bool validOnly)
		{
			WWW www = new WWW(url);
			yield return www;
			Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
			if (validOnly && !IsValidTex2D(texture))
				texture = null;
			if (texture == null)
				WelrinorLog.Warn("DownloadImage failed: " + url + " " + www.error);
			else if (keep)
				kept[url] = texture;
			onDownloaded(texture);
		}

		/// <summary>
		/// A picture was had: not null, nor Unity's 8 by 8 error texture.
		/// </summary>
		public bool IsValidTex2D(Texture2D texture)
		{
			return texture != null && (texture.width > 8 || texture.height > 8);
		}
	}
}
