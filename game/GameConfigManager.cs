using UnityEngine;
using System;

public class GameConfigManager : MonoBehaviour {
	[NonSerialized]
	public bool loaded = false;
	[NonSerialized]
	public MahjongGameConfig config;
	[NonSerialized]
	static GameConfigManager myGameConfigManager;
	public GameConfigManager() {
	}
	[NonSerialized]
	static string fileName = "languageMahjong";
	
	public virtual void Awake()
{
   // The first instance persists across scenes and keeps the config; later copies are destroyed.
   if (myGameConfigManager==null)
   {
      myGameConfigManager = this;
      if (!loaded) loadConfig(); // only if we aren't already loaded...
      DontDestroyOnLoad(gameObject) ;//dont destroy if we load a new scene
   }
   else
   {
      Destroy(gameObject) ;// we already have an instance, so destroy the new one
   }
}
	public static GameConfigManager getManager() {
		return myGameConfigManager;
	}
	
	/// <summary>
	/// Returns the first level with a matching name, or null if there is no config or no match.
	/// </summary>
	public virtual MahjongLevel getLevel(string levelName)
{
	if (config == null){
		Debug.Log("Config not loaded. State " + loaded);
		return null;
	}
	MahjongLevel[] levels = config.levels;
	for (int i = 0; i < levels.Length; i++){
		if (levels[i].name == levelName){
			return levels[i];
		}
	}
	return null;
}
	
	void Start () {
	
	}

	/// <summary>
	/// loaded stays false when the loader returns null, so a later call retries.
	/// </summary>
	public virtual void loadConfig() {
		if (!loaded){
			config = MahjongGameConfigLoader.load(fileName);
			if (config != null){
				loaded = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
