using UnityEngine;
using System;

[Serializable]
public class GameStateManager : MonoBehaviour {
	// level which should be actually played
	[NonSerialized]
	public string levelName;
	[NonSerialized]
	public string mahjongLayout;
	[NonSerialized]
	public MahjongLevel actualLevel;
	[NonSerialized]
	public ScoreManager scoreManager = new ScoreManager();
	
	[NonSerialized]
	static GameStateManager myGameStateManager;
	public virtual void Awake()
{
   // The first instance persists across scenes, and so does the level choice and score.
   if (myGameStateManager == null)
   {
      myGameStateManager = this;
		makeUpIfEmpty();
      DontDestroyOnLoad(gameObject) ;//dont destroy if we load a new scene
   }
   else
   {
	   Destroy(gameObject) ;// we already have an instance, so destroy the new one
	   Destroy(this) ;// bug, Script remains in scene and will call start program!
   }
}

	/// <summary>
	/// Defaults so a scene started directly still has a level and layout.
	/// </summary>
	public virtual void makeUpIfEmpty() {
		if (levelName == null){
			levelName = "yinyang";
			mahjongLayout = "3x3basic01";
		}
	}

	public static GameStateManager getManager() {
		return myGameStateManager;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public virtual void showScoreScreen() {
		PlayMakerFSM playManager = GameObject.Find("playManager").GetComponent<PlayMakerFSM>();
		if (playManager != null){
			playManager.Fsm.Event("toScoreScreen");
		}
	}
	public virtual void setNextLevel() {
		// An empty nextLevel keeps the current level, so the last level replays.
		if (actualLevel.nextLevel != string.Empty)
			levelName = actualLevel.nextLevel;
	}
}
