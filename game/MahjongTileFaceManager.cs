using UnityEngine;

/*
 * 
 * MahjongTileFaceManager.cs
 * 
 * Load textures for tiles faces and provide urls to animation
 * 
 */

[System.Serializable]
public class MahjongTileFaceManager {
	
	public	string		sourceLanguage;							// source language
	public	string		targetLanguage;							// target language
	
	/// <summary>
	/// Both arrays are never touched in the shown code.
	/// </summary>
	private string[]	stringsAssigned;						// a field holding strings, where assigns are stored
	private int[]		numbersAssigned;						// a field hilding integers, where the levels word assignments are stored
	private	GameStateManager gameStateManager;					// holds a reference to the global manager
	
	
	// constructor
	public MahjongTileFaceManager(string sourceLanguage, string targetLanguage, string levelName)
	{
		this.sourceLanguage = sourceLanguage;
		this.targetLanguage = targetLanguage;
		
		GameObject gameState = GameObject.Find("gameStateManager");
		if(gameState != null)
			gameStateManager = (GameStateManager)(gameState.GetComponent(typeof(GameStateManager)));
	}
	
	
	// find the url of the face of a specific tile from the parsed server LevelSchedule
	public string getFaceUrl(int id, int foreignLanguage)
	{
		// id is 1-based: the word with id 1 reads assignment[0]. An id of 0 (unassigned) would
		// index -1 and throw.
		if( foreignLanguage == 0)
			return "_mahjong/" + gameStateManager.actualLevel.assignment[id-1].dir + "/" + sourceLanguage + "/" + gameStateManager.actualLevel.assignment[id-1].nr.ToString("000");
		else
			return "_mahjong/" + gameStateManager.actualLevel.assignment[id-1].dir + "/" + targetLanguage + "/" + gameStateManager.actualLevel.assignment[id-1].nr.ToString("000");
	}
	
	
	// find the url of the voice of a specific tile from the parsed server LevelSchedule
	public string getVoiceUrl(int id, int foreignLanguage)
	{
		if( foreignLanguage == 0)
			return "_mahjong/" + gameStateManager.actualLevel.assignment[id-1].dir + "/" + sourceLanguage + "s/" + gameStateManager.actualLevel.assignment[id-1].nr.ToString("000");
		else
			return "_mahjong/" + gameStateManager.actualLevel.assignment[id-1].dir + "/" + targetLanguage + "s/" + gameStateManager.actualLevel.assignment[id-1].nr.ToString("000");
	}
}
