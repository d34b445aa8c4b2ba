/*
 * menuStatusFiller copies its inspector cameras and swipe object into the static MenuStatus fields
 * at Start, and setStatus then chooses which of the two cameras renders.
 */
using System;
using UnityEngine;

public static class MenuStatus
{
	public static bool inited;
	public static Camera startCamera;
    public static Camera swipeCamera;
    public static GameObject swipeControl;

	public static  int START_MENU = 1;
	public static  int SWIPE_MENU  = 2;

    private static int actualStatus = MenuStatus.START_MENU;
	
	/// <summary>
	/// Needs a filler's Start to have run first, because before that the static cameras are null
	/// and either branch would throw.
	/// </summary>
	public static void setStatus(int status) {
		MenuStatus.actualStatus = status;
		if (MenuStatus.actualStatus == MenuStatus.START_MENU) {
			MenuStatus.swipeCamera.enabled = false;
			MenuStatus.startCamera.enabled = true;
		} else if (MenuStatus.actualStatus == MenuStatus.SWIPE_MENU) {
			MenuStatus.swipeCamera.enabled = true;
			MenuStatus.startCamera.enabled = false;
		}
	}
}

[Serializable]
public class menuStatusFiller : MonoBehaviour
{
	public Camera startCamera;
    public Camera swipeCamera;
    public GameObject swipeControl;
    
	public virtual void Start () {
		if (!MenuStatus.inited) {
			MenuStatus.startCamera = startCamera;
			MenuStatus.swipeCamera = swipeCamera;
			MenuStatus.swipeControl = swipeControl;
		}
	}
		
	public virtual void Update () 
    {
	}
}
