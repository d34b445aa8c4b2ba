using UnityEngine;

/*
 * 
 * ButtonChangeCamera.cs
 * 
 * Moves the camera from play to menu screen and provdes animation info to the renderer (animator)
 * 
 */ 

[System.Serializable]
public class ButtonChangeCamera : MonoBehaviour {
	
	public int			menuStatus;								// the target status (SWIPE_MENU if a zero value is passed here)
	
	// init nothing to do here
	public virtual void Start ()
	{
	}
	
	
	// draw nothing to do here
	public virtual void Update ()
	{
	}
	
	
	// button pressed => set the state and play sound that menu wheel is moving
	public virtual void OnTouchTap()
	{
		MahjongAudio.Audio().playSound("softWood");
		
		// 0 is the unset inspector default and maps to SWIPE_MENU; any other value is passed on as
		// the target state.
		if (menuStatus == 0) {
			MenuStateManager.getManager().setState(MenuStatus.SWIPE_MENU);
		} else {
			MenuStateManager.getManager().setState(menuStatus);
		}
	}
}
