using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// ObscuredPrefs for the types it lacks. A date is kept in UTC, so it reads back as the same moment.
/// </summary>
public static class WelrinorObscuredPrefs
{
	public static DateTime GetDate(string key, DateTime defaultValue)
	{
		long saved;
		return long.TryParse(ObscuredPrefs.GetString(key, string.Empty), out saved) ? DateTime.FromBinary(saved) : defaultValue;
	}

	public static void SetDate(string key, DateTime date)
	{
		ObscuredPrefs.SetString(key, date.ToUniversalTime().ToBinary().ToString());
	}
}
