/*
 * StartGame builds a level's board. It loads the level through the GameStateManager and config,
 * resets scores, and fills the tile factory from the layout grid. It then deals out pair ids and
 * instantiates, textures and voices each tile.
 */
using UnityEngine;

[System.Serializable]
public class MahjongScene : MonoBehaviour {
	public GameObject prefab;
	private MahjongTileFactory tileFactory;
	public MahjongLayoutGrid layout;
	public float gridLevelSize;
	public float gridColumnSize;
	public float gridRowSize;
	public UnityScript.Lang.Array mahjongTile = new UnityScript.Lang.Array();
	public int numberOfPairs;
	/// <summary>
	/// Holds the pair ids 1..numberOfPairs that are still undealt. Each id is removed once it is
	/// used.
	/// </summary>
	private UnityScript.Lang.Array pairing = new UnityScript.Lang.Array();
	public float xOffset;
	public float yOffset;
	public GameObject LockMenu;

	public virtual void StartGame () {
		LockMenu.SetActive (false);
		// There are twelve voice slots, so SetAudio keeps clips only for pair ids up to 12.
		MahjongAudio.Audio().SetAudioSources (12);
		int value = 0;
		// Every tile uses the background plane's rotation.
		Quaternion lookAtOrigin = GameObject.Find("BackgroundPlane").transform.rotation;
		tileFactory = new MahjongTileFactory();
		tileFactory.Init();
        GameObject manager = GameObject.Find("gameStateManager");
        GameStateManager gameStateManager = null;
        // If no GameStateManager is found on the object named gameStateManager, an error is logged
        // and nothing is built.
        if (manager != null) gameStateManager = (GameStateManager) manager.GetComponent(typeof(GameStateManager));
        if (gameStateManager == null) {
			Debug.LogError ("GameStateManager error");
        } else {
	        GameConfigManager config = GameConfigManager.getManager();
            if (config == null || !config.loaded)
			Debug.LogError ("Configuration load error");	        
	        else {
            	// The level is looked up by levelName. The score is reset and that level's old
            	// high score is loaded before the star thresholds are set below.
            	gameStateManager.actualLevel = config.getLevel(gameStateManager.levelName);
            	gameStateManager.scoreManager.resetScore();
               	gameStateManager.scoreManager.loadAndSetOldHighScore(gameStateManager.actualLevel.name);
               	gameStateManager.scoreManager.updateHighScoreText();

				MahjongTileFaceManager tileFaceManager = new MahjongTileFaceManager("enen", "chmn", gameStateManager.levelName);
				if (prefab != null) {
					layout = new MahjongLayoutGrid(gameStateManager.actualLevel.layout);
					gameStateManager.scoreManager.setStarScores(layout.twoStarsScore, layout.threeStarsScore);
					tileFactory.clear();
					for (int levelCounter = 0; levelCounter < layout.levels; ++levelCounter) {
						for (int rowCounter = 0; rowCounter < layout.height; ++rowCounter) {
							for (int columnCounter = 0; columnCounter < layout.width; ++columnCounter) {
								// The grid is indexed as [level, row, column], and a value of 0
								// marks an empty cell. add takes the column before the row.
								value = layout.grid[levelCounter, rowCounter, columnCounter];
								if (value != 0) {
									tileFactory.add(levelCounter, columnCounter, rowCounter, value);
								}
							}
						}
					}
					
					// This is integer division, so 7 tiles give 3 pairs. The build loop below then
					// covers only indices 0 to 5.
					numberOfPairs = tileFactory.getNumberOfTiles() / 2;
					for (int counter = 0; counter < numberOfPairs; counter++) {
						pairing.Push(counter + 1);
					}
					
					for (int counter = 0; counter < numberOfPairs; counter++) {
						// Range with ints excludes the upper bound. For example, with pairing
						// [1,2,3] and index 1, both tiles get id 2 and pairing becomes [1,3].
						int index = UnityEngine.Random.Range(0, pairing.length);
						MahjongTile tempTile = tileFactory.getNextNonAssignedTile();
						tempTile.id = (int)pairing[index];
						// The partner is found through the first tile's marker. It gets the same
						// id and foreignLanguage 1, so each pair is one native face and one
						// foreign face.
						MahjongTile foreignTempTile = tileFactory.getTileUsingMarker(tempTile.marker);
						foreignTempTile.id = (int)pairing[index];
						foreignTempTile.foreignLanguage = 1;
						pairing.RemoveAt(index);
					}

					for (int counter = 0; counter < numberOfPairs * 2; counter++) {
						MahjongTile mahjongTile = tileFactory.getTileUsingIndex(counter);
						// x comes from the column, y from the row, and z is -level ×
						// gridLevelSize. For example, gridX 2, gridColumnSize 1.5 and xOffset -4
						// give x = -1.
						Vector3 initPosition = new Vector3(xOffset + mahjongTile.gridX * gridColumnSize,yOffset + mahjongTile.gridY * gridRowSize, -1 * mahjongTile.gridLevel * gridLevelSize);
						Texture2D t = null;
						Texture2D sideTexture = Resources.Load("_mahjong/mahjong_01_zhong_side_V02") as Texture2D;
						mahjongTile.box = Instantiate(prefab, initPosition, lookAtOrigin) as GameObject;
						mahjongTile.box.name = counter.ToString();
						// The tile object receives its MahjongTile before mahjongTile.Start runs.
						mahjongTile.box.SendMessage("setMyParent",mahjongTile);
						
						mahjongTile.Start();
						
						foreach (Transform transformItem in mahjongTile.box.transform) {
							if (transformItem.name == "tileFace") {
								string filePath = null;
								string voiceFilePath = null;
								// Only foreign tiles load a voice. It is registered under the pair
								// id, so Play(id) speaks that pair.
								if (mahjongTile.foreignLanguage != 0) {
									filePath = tileFaceManager.getFaceUrl(mahjongTile.id, mahjongTile.foreignLanguage);
									voiceFilePath = tileFaceManager.getVoiceUrl(mahjongTile.id, mahjongTile.foreignLanguage);
									AudioClip foreignVoice = Resources.Load(voiceFilePath, typeof(AudioClip)) as AudioClip;
									MahjongAudio.Audio().SetAudio(mahjongTile.id, foreignVoice);
								} else {
									filePath = tileFaceManager.getFaceUrl(mahjongTile.id, mahjongTile.foreignLanguage);
								}
								t = Resources.Load(filePath) as Texture2D;
								// The face texture goes into the _DecalTex slot. The four sides
								// get the shared side texture as their main texture.
								transformItem.GetComponent<Renderer>().material.SetTexture("_DecalTex", t);
							} else if (transformItem.name == "side1" || transformItem.name == "side2" || transformItem.name == "side3" || transformItem.name == "side4") {
								transformItem.GetComponent<Renderer>().material.mainTexture = sideTexture;
							}
						}
						
						// Every built tile starts deselected.
						mahjongTile.box.SendMessage("selectOff");
					}
				}
				// The level-start event is sent whenever config loaded, even when prefab is null
				// and no board was built.
				GameObject google = GameObject.Find ("GoogleAnalytics");
				if (google != null)
					google.SendMessage ("SendEventLevelStarted", gameStateManager.levelName);

			}
		}
	}
	
	public virtual void ReStart () {
	    // Restarting reloads the whole MahjongGame scene.
	    Application.LoadLevel("MahjongGame");
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	// Do not change or remove this function
	public virtual void Main () {
	}
}
