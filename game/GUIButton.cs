using UnityEngine;

/*
 * 
 * GUIButton.cs
 * 
 * Main menu mahjong button handling (click to select navigation)
 */

[System.Serializable]
public class GUIButton : MonoBehaviour {
		

		public virtual void Start ()
		{
		}
		
		
		public virtual void Update()
		{
			// iPad on tap
        	for(int i = 0; i < Input.touchCount; i++)
        	{
			    Touch f = Input.GetTouch(i);
				
	       		if(f.phase == TouchPhase.Began)
	        	{
					if( GetComponent<GUITexture>().HitTest( f.position ) )
					{
						pressed();
					}
				}
			}
			
			// Desktop on click
    		if ( Input.GetMouseButtonDown ( 0 ) )
			{
				// HitTest specifies wether an absolute point is inside the GUI-Texture
				if( GetComponent<GUITexture>().HitTest( Input.mousePosition ) )
				{
					pressed();
				}
			}
		}

		// execute when pressed
		public virtual void pressed()
		{
			Debug.Log ("Button touched");
			
			// start the menu (obsolete although)
			Application.LoadLevel("mahjongMenu");
		}
}
