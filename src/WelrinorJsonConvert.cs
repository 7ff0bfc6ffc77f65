using Newtonsoft.Json;

/// <summary>
/// The game's JSON text of its saved data.
/// </summary>
public static class WelrinorJsonConvert
{
	public static string SerializeObject(object value)
	{
		return JsonConvert.SerializeObject(value);
	}

	public static T DeserializeObject<T>(string value)
	{
		return JsonConvert.DeserializeObject<T>(value);
	}
}
