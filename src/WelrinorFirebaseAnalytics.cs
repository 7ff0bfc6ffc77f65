using Firebase.Analytics;
using Welrinor;

/// <summary>
/// The game's events sent to Firebase Analytics, under the names in Constants.Firebase.
/// </summary>
public static class WelrinorFirebaseAnalytics
{
	public static void SendCloudAPIError(string path, string request, string error)
	{
		FirebaseAnalytics.LogEvent(Constants.Firebase.Events.CloudAPI.EVENT_NAME,
			new Parameter(Constants.Firebase.Events.CloudAPI.PATH_KEY, path),
			new Parameter(Constants.Firebase.Events.CloudAPI.REQUEST_KEY, request),
			new Parameter(Constants.Firebase.Events.CloudAPI.ERROR_KEY, error));
	}

	/// <summary>
	/// A button was pressed: its name and category are values of Constants.Firebase.ViewedNameValues and
	/// ViewedCategoryValues.
	/// </summary>
	public static void SendButtonHit(string name, string category)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem,
			new Parameter(FirebaseAnalytics.ParameterItemName, name),
			new Parameter(FirebaseAnalytics.ParameterItemCategory, category));
	}

	public static void ThemeCharacterSelected(CharacterTheme theme)
	{
		FirebaseAnalytics.LogEvent(Constants.Firebase.Events.Theme.EVENT_NAME,
			new Parameter(Constants.Firebase.Events.Theme.NAME_KEY, theme.ToString()));
	}
}
