/*
 * Keeps one scene-wide menu controller that switches between a start view and a swipe view.
 * setState enables one camera and disables the other, turns swiping on or off in SwipeMenu01, and
 * points TouchManager's raycasts at the active camera. Awake registers the first instance as the
 * static one that getManager returns, and Start then forces the start menu.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuStateManager : MonoBehaviour
{
    [NonSerialized]
	private static    MenuStateManager    myMenuStateManager;
	public bool     inited;
    public Camera   startCamera;
    public Camera   swipeCamera;

    public SwipeMenu01 mySwipeMenu01;
    public TouchManager myTouchManager;

    [NonSerialized]
    public static int START_MENU    = 1;
    [NonSerialized]
    public static  int SWIPE_MENU  = 2;

    private int actualStatus        = MenuStateManager.START_MENU;

    public  static MenuStateManager getManager() 
    {
        return myMenuStateManager;
    }
    public virtual void setState(int status)
    {
        actualStatus = status;

        // A status other than the two constants is still stored, but no camera, swipe or input
        // change happens.
        if (actualStatus == START_MENU) 
        {
            swipeCamera.enabled     = false;
            startCamera.enabled     = true;
            mySwipeMenu01.disableSwipe();
            myTouchManager.inputCamera = startCamera;

        } else if (actualStatus == SWIPE_MENU) 
        {
            swipeCamera.enabled     = true;
            startCamera.enabled     = false;
            mySwipeMenu01.enableSwipe();
            myTouchManager.inputCamera = swipeCamera;
        }
    }
    public virtual void Awake () 
    {
        if( myMenuStateManager == null )
        {
            myMenuStateManager = this;
        }else
        {
            // Destroy(this) removes only this duplicate component, not its GameObject.
            Destroy(this);
        }
    }	
    public virtual void Start () {
		setState(MenuStateManager.START_MENU);
	}
		
	public virtual void Update () 
    {
	}
}
