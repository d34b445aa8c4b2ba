/*
 * When it starts, looks up the current level from the persistent config and state managers, then
 * either shows the lock menu or starts the game.
 */
using UnityEngine;

public class GameReleaser : MonoBehaviour
{
	public GameObject MyScene;
	public GameObject LockMenu;
	public PlayMakerFSM playManager;

	// Use this for initialization
	void Start ()
	{
		GameStateManager gsm = null;
		
		GameObject gsmGameObject = GameObject.Find ("gameStateManager");
		if ( gsmGameObject != null)
			gsm = (GameStateManager) gsmGameObject.GetComponent(typeof(GameStateManager));
		GameConfigManager gcm = GameConfigManager.getManager();

		gsm.actualLevel = gcm.getLevel(gsm.levelName);
		// Only a level whose ll field is "x" can be locked, and only while the lock manager
		// reports locked.
		if(gsm.actualLevel.ll == "x" && LockManager.Instance.GetLocked()){
			// locked
			LockMenu.SetActive(true);
		}else{
			// unlocked
			StartGame();
		}
		
	}
	public virtual void StartGame() {
		
		playManager.Fsm.Event("gameReleased");
		MyScene.SendMessage("StartGame");
	}
}
