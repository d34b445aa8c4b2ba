using UnityEngine;

/*
 * 
 * GUIResizer.cs
 * 
 * Resizer class ensured that a button can be resized depending on the screen resolution
 * 
 */

[System.Serializable]
public class GUIResizer : MonoBehaviour {
	
	public Rect		originalInset;							// the original bounds of the button (the pixel inset guiTexture value in the Unity inspector of this button
	/// <summary>
	/// Only the width constant is used, as the divisor against the longer screen side;
	/// MAX_SCREEN_HEIGHT is never read.
	/// </summary>
	float			MAX_SCREEN_WIDTH = 2048;				// can be chosen any value, but the larger the worse will be the quality for smaller devices
	float			MAX_SCREEN_HEIGHT = 1536;				// in our case the largest possible pixelInset value for a button is 2048/1536	
	
	
	// init the original inset value at startup
	public virtual void Start ()
	{
		// The inspector value is replaced at startup, so scaling is always relative to the inset
		// present at start.
		originalInset = GetComponent<GUITexture>().pixelInset;
	}
	
	// resize is calculated at every screen update (every frame) ensures smooth iPad rotating (not needed at the moment while 3D rotation)
	public virtual void Update ()
	{

		// 2048 = iPad resolution
		
		//max border
		float ratio = Mathf.Max( Screen.width, Screen.height )/MAX_SCREEN_WIDTH; 
		
		// calculation the new insets
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.width = ratio * originalInset.width;
		GetComponent<GUITexture>().pixelInset = inset;
		
		inset = GetComponent<GUITexture>().pixelInset;
		inset.height = ratio * originalInset.height;
		GetComponent<GUITexture>().pixelInset = inset;
		
		// Position is scaled by the same ratio as size, so the button keeps its place relative to
		// a 2048-pixel layout.
		inset = GetComponent<GUITexture>().pixelInset;
		inset.x = ratio * originalInset.x;
		GetComponent<GUITexture>().pixelInset = inset;
		
		inset = GetComponent<GUITexture>().pixelInset;
		inset.y = ratio * originalInset.y;
		GetComponent<GUITexture>().pixelInset = inset;
		
		
	}
}
