using UnityEngine;
using YamlDotNet.Core;
using YamlDotNet.Serialization;

public class MahjongGameConfigLoader
{
	/// <summary>
	/// Reads the YAML config from Resources; a missing or malformed file logs an error and gives null.
	/// </summary>
	public static MahjongGameConfig load(string fileName)
	{
		TextAsset configFile = Resources.Load(fileName) as TextAsset;
		if (configFile == null) {
			Debug.LogError("Config file missing: " + fileName);
			return null;
		}
		try {
			return new DeserializerBuilder().Build().Deserialize<MahjongGameConfig>(configFile.text);
		} catch (YamlException e) {
			Debug.LogError("Config file malformed: " + fileName + ": " + e.Message);
			return null;
		}
	}
}
