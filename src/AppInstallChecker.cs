using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Which of the maker's other games to promote, and how often each of their pictures was shown (kept in PlayerPrefs).
/// </summary>
public class AppInstallChecker : WelrinorSingleton<AppInstallChecker>
{
	const string VIEWS_KEY = "PromoViews_";

	/// <summary>
	/// The games that may be promoted, first first.
	/// </summary>
	public List<PromoApp> promoApps = new List<PromoApp>();

	public void Initialize()
	{
	}

	/// <summary>
	/// Null when there is none.
	/// </summary>
	public PromoApp GetAppToPromote()
	{
		return promoApps.Count > 0 ? promoApps[0] : null;
	}

	/// <summary>
	/// The picture shown the fewest times, the first of them on a tie; null for none.
	/// </summary>
	public string GetLowestViewed(string[] urls)
	{
		string lowest = null;
		if (urls == null)
			return lowest;
		foreach (string url in urls)
			if (lowest == null || GetViews(url) < GetViews(lowest))
				lowest = url;
		return lowest;
	}

	public void Viewed(string url)
	{
		PlayerPrefs.SetInt(VIEWS_KEY + url, GetViews(url) + 1);
	}

	int GetViews(string url)
	{
		return PlayerPrefs.GetInt(VIEWS_KEY + url, 0);
	}
}
