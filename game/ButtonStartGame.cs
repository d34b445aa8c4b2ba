using UnityEngine;

/*
 * 
 * ButtonStartGame.cs
 * 
 * Do play level startup by selecting "Yarr mates!" in the diaglog in the topmost menu of the Mahjong Main Menu
 */

[System.Serializable]
public class ButtonStartGame : MonoBehaviour {
	
	public	string		targetLevelName;						// the levelname of the next level to fade in after leaving the menu
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void OnTouchTap()
	{
		// setting up the next level to be loaded
		GameStateManager.getManager().levelName = targetLevelName;
		// laod the game
		Application.LoadLevel("mahjongGame");
	}
}
