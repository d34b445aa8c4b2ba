using System;
using UnityEngine;

[Serializable]
public class SwipeMenu01 : MonoBehaviour
{
	public SwipeControl swipeCtrl;
	public Transform[] obj = new Transform[0];
	public Transform menuBoxGroup;
	public float minXPos;
	public float maxXPos = 115;
	private float xDist;
	private float xDistFactor;
	private float swipeSmoothFactor = 1.0f;
	private float rememberYPos;
	private float startX;
	public Vector3 matrixPosition = Vector3.zero;
	private Matrix4x4 matrix;
	public Texture2D[] dot = new Texture2D[2];
	public Vector2 dotRelativeCenterPos;
	public GUIStyle gstyle = new GUIStyle();
	private bool XActive;

	public virtual void enableSwipe()
	{
		XActive = true;
	}
	public virtual void disableSwipe ()
	{
		XActive = false;
	}
	public virtual void Start ()
	{           
		xDist = maxXPos - minXPos;
		xDistFactor = 1.0f / xDist;

		//*****************
		//we need a swipe control
		if(!swipeCtrl)
		{
			swipeCtrl = (SwipeControl)gameObject.AddComponent(typeof(SwipeControl));
		}
		swipeCtrl.skipAutoSetup = true;			//prevent swipecontrol from doing setup in awake (we call Setup later once we set the values)
		swipeCtrl.clickEdgeToSwitch = true;     //tap sides to switch pages		
		swipeCtrl.SetMouseRect(new Rect(0,0,Screen.width, Screen.height));
		//the max value is the last page number
		swipeCtrl.maxValue = obj.Length - 1;
		//the current/lastPage index should be 0 at start
		swipeCtrl.currentValue = 0;
		//defines the lowest page-number (in the array above) that should be displayed - we can alter this by script
		swipeCtrl.startValue = 0;
		//the partWidth defines new page positions on new touches; 
		//e.g. if the partWidth = screen.width you would have to drag the whole 
		//screen width to the left to scroll to page 2 
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;
		swipeCtrl.Setup();
		//we calc the SwipeSmoothFactor on the number of pages we want to enable swiping - !this factor is NOT (!!!) related to the partWidth
		swipeSmoothFactor = 1.0f/swipeCtrl.maxValue;
		//*****************
		//prepare position of the GUI menu
		rememberYPos = obj[0].position.y;
		startX = menuBoxGroup.position.x;
		// Added with +=, so an inspector value acts as a pixel offset. Example: width 800 and
		// dotRelativeCenterPos.x 0.1 add round(800 * 0.6) = 480.
		matrixPosition.x += Mathf.Round( Screen.width * (0.5f + dotRelativeCenterPos.x) );
		matrixPosition.y += Mathf.Round( Screen.height * (0.5f + dotRelativeCenterPos.y) );
		matrix = Matrix4x4.TRS (matrixPosition, Quaternion.identity, Vector3.one);
		gstyle.normal.textColor = Color.black;
		gstyle.fontSize = 20;
	}	
	public virtual void Update() 
	{
		// Does nothing until enableSwipe is called, so the page group keeps its place on the start
		// screen.
		if( !XActive )
			return;
		//setting the X position of the parent object
		Vector3 tmpPos = menuBoxGroup.position;
		// The group moves left as smoothValue grows, measured from its x at Start: the last page
		// moves it by xDist.
		tmpPos.x = startX - swipeCtrl.smoothValue * swipeSmoothFactor * xDist;
		menuBoxGroup.position = tmpPos;			
	}
	public virtual void OnGUI () 
	{
		if( !XActive )
			return;
		GUI.matrix = matrix;

		// dot needs two textures. dot[0] sets the size and spacing of every dot, and dot[1] marks
		// the current page.
		if( dot.Length > 0 ) {
			for (int i=0; i < obj.Length; i++) {
				bool bactive = false;
				// The page nearest smoothValue is active. Example: smoothValue 1.6 highlights
				// index 2 and labels it "3".
				if (i == Mathf.Round(swipeCtrl.smoothValue)) {
					bactive = true;
				}
				if (!bactive) {
					// Rects are relative to GUI.matrix. The row is centred on it: 5 pages of 16 px
					// start 40 px left and step 16 px.
					GUI.DrawTexture( new Rect(dotRelativeCenterPos.x-obj.Length*dot[0].width*0.5f+i*(dot[0].width), 
					                          Mathf.Round(dotRelativeCenterPos.y-dot[0].height*0.5f) , dot[0].width, dot[0].height), dot[0]);
				}else {
					GUI.DrawTexture( new Rect(Mathf.Round(dotRelativeCenterPos.x-obj.Length*dot[0].width*0.5f+i*(dot[0].width)), 
					                          Mathf.Round(dotRelativeCenterPos.y-dot[0].height*0.5f) , dot[0].width, dot[0].height), dot[1]);
									GUI.Label( new Rect(Mathf.Round(dotRelativeCenterPos.x-obj.Length*dot[0].width*0.5f+i*(dot[0].width)), 
					                          Mathf.Round(dotRelativeCenterPos.y-dot[0].height*2.5f) , dot[0].width + 20, dot[0].height + 20), (i+1).ToString(), gstyle);
				}
			}
		}
	
	}
}
