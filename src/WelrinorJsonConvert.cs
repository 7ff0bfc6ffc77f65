using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>
/// The game's JSON, through Newtonsoft. A value that can't be written or read gives the default the caller names.
/// </summary>
public static class WelrinorJsonConvert
{
	public static string SerializeObject(object value, string defaultValue = null)
	{
		return Serialize(value, Formatting.None, new JsonSerializerSettings(), defaultValue);
	}

	/// <summary>
	/// Members that are null are left out.
	/// </summary>
	public static string SerializeObjectIgnoreNull(object value, Formatting formatting, string defaultValue)
	{
		return Serialize(value, formatting, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }, defaultValue);
	}

	public static string Serialize(object value)
	{
		return SerializeObject(value);
	}

	public static T DeserializeObject<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static T Deserialize<T>(string json)
	{
		return DeserializeObject<T>(json);
	}

	static string Serialize(object value, Formatting formatting, JsonSerializerSettings settings, string defaultValue)
	{
		try
		{
			return JsonConvert.SerializeObject(value, formatting, settings);
		}
		catch (Exception e)
		{
			WelrinorLog.Error("WelrinorJsonConvert: can't serialize " + value + ": " + e.Message);
			return defaultValue;
		}
	}

	/// <summary>
	/// The value saved as JSON under the key in ObscuredPrefs; defaultValue when nothing readable is saved there.
	/// </summary>
	public static T DeserializeObscuredPrefs<T>(string key, T defaultValue)
	{
		string json = ObscuredPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(json))
			return defaultValue;
		try
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
		catch (Exception e)
		{
			WelrinorLog.Error("WelrinorJsonConvert: can't read " + key + ": " + e.Message);
			return defaultValue;
		}
	}
}
