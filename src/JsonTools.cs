using UnityEngine;
using LitJson;

/// <summary>
/// Reads a config table shipped under Resources, such as "Data1/character".
/// </summary>
public class JsonTools
{
	/// <summary>
	/// Loads Resources/<path> as a TextAsset and parses it. A missing table throws, as every
	/// GameConfig loader needs its rows.
	/// </summary>
	public static JsonData getJsonData(string path)
	{
		TextAsset asset = (TextAsset)Resources.Load(path);
		if (asset == null)
		{
			throw new UnityException("Config table not found: " + path);
		}
		return JsonMapper.ToObject(asset.text);
	}
}
