using UnityEngine;

public class GameReleaserOld : MonoBehaviour {
	public GameObject MyScene;
	public GameObject LockMenuGameObject;
	// Use this for initialization
	void Start () {
	
		// When locked, the lock menu stays up until StartGame is called; otherwise the scene
		// starts at once.
		if(LockManager.Instance.GetLocked())
		{
			LockMenuGameObject.SetActive(true);
		}else
		{
			Debug.Log("gameUnlocked");
			MyScene.SendMessage("StartGame");
		}
	}
	public void StartGame(){
		// Hides the lock menu before the scene starts.
		LockMenuGameObject.SetActive(false);
		MyScene.SendMessage("StartGame");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
