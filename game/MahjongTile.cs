using UnityEngine;
using System.Timers;

/*
 * 
 * MahjongTile.cs
 * 
 * MahjongTiles are the cards that a player clicks on to solve a GameLevel in Mahjong
 *
 */

[System.Serializable]
public class MahjongTile {
	
	// Properties
	public  int					gridLevel;							// level in 3D grid
	public	int					gridX;								// x coordinate
	public	int					gridY;								// y coordinate
	public	int					marker;								// marker how to filter this tile based on criteria (zoomable, interactable, ...)
	public	int					prefabIndex;						// index of the box
	public	GameObject			box;								// the box tile object
	public	int					foreignLanguage;					// loaded foreign language word
	/// <summary>
	/// Pairing is by equal id only; 0 means not yet assigned, so the factory's assignment search
	/// treats a tile with id 0 as free.
	/// </summary>
	public	int					id;									// id of the word (same for both tiles (Steine) which will be later clicked to remove)
	public	MahjongTileFactory	myFactory;							// pointer to the tile factory
	[System.NonSerialized]
	public	bool				active;								// activated/deactivated
	/// <summary>
	/// Set on both tiles of a matched pair so each side can reach its partner after the fly-in, in
	/// nowStartMoving and in the box collision handler.
	/// </summary>
	public	MahjongTile			savedTile;							// saved partner tile (if one is selected)
	public	MahjongTile			leftNeighbour;						// reference to the left and 
	public	MahjongTile			rightNeighbour;						// right neighbors of a tile		[this references are needed later for animation to check if an action is allowed or not ( tile locked between its neighbours)]
	
	[System.NonSerialized]
	private	bool				selected;							// selected or not
	private	Vector3				startPos;							// start position of the box

	// interactions
	private float				moveTime  = 0.3f;					//  how long the animation of a tile when going up or down (activate/deactivate)
	private	float				moveDelta = 30;						//  height of a tile when activated 
	
	
	// Constructor
	public MahjongTile()
	{
	}
	
	
	// Inits
	public void Start ()
	{
		selected = false;
		active = true;
		// startPos is captured once here; every later move returns to or offsets from it, so Start
		// must run after the box has been placed.
		startPos = box.transform.position;
	}
	
	
	public bool isSelected()
	{
		return selected;
	}

	public void selectOff()
	{
		box.SendMessage("selectOff");
		selected = false;
		iTween.MoveTo(this.box, iTween.Hash ("x", startPos.x, "y", startPos.y, "z", startPos.z, "time", this.moveTime, "easetype", "easeinquart", "space", Space.World));
	}
	
	public void selectOn()
	{
		box.SendMessage("selectOn");
		selected = true;
		// Lifts by half of moveDelta toward the camera (negative z); a matched pair moves the full
		// moveDelta.
		iTween.MoveTo(this.box, iTween.Hash ("x", startPos.x, "y", startPos.y, "z", startPos.z-moveDelta/2, "time", this.moveTime, "easetype", "easeinquart", "space", Space.World));
	}
	
	
	// deactivate tile
	public void deactivate ()
	{
		// get tile box to switch off selection bin of this tile
		MahjongTileBox mtb = (MahjongTileBox)box.GetComponent(typeof(MahjongTileBox));
		mtb.selectOff();
		active = false;								// set the tile to inactive
		selected = false;
	}

	public void select () 
	{
		if (!active) return;							// handle only irf the tile is still in the game
		
		// A second click on a selected tile only deselects it; it never pairs with itself because
		// getSelectedTile would return this same tile.
		if (isSelected())
		{
			// deselect and move iyt down
			selectOff();
		}
		else
		{
			// enable sound if settings are set
			if (foreignLanguage != 0 && MahjongSettings.Instance.SettingVoice)
				MahjongAudio.Audio().Play(id);
			
			// if this tile is not selectable (it is locked between its left and right neighbour), a shake animation is played
			if(!myFactory.isThisSelectable(this))
			{
				// message control show message up to down
				MessageControl.Instance.ShowMessage();
				
				// play shake animation of this tile
				Animation anim = (Animation)box.GetComponent(typeof(Animation));
				if( anim != null)	anim.Play("shakeAnim1");
				
				// plus also shake animtation of the neibghbours
				anim = (Animation)leftNeighbour.box.GetComponent(typeof(Animation));
				if( anim != null)	anim.Play("shakeAnim2");
				anim = (Animation)rightNeighbour.box.GetComponent(typeof(Animation));
				if( anim != null)	anim.Play("shakeAnim2");
			}
			else
			{
				// play tile sound
				if (MahjongSettings.Instance.SettingVoice)
					MahjongSounds.tap();
				
				// if this is selectable: get the selected tile
				MahjongTile targetTile = myFactory.getSelectedTile();
				// Only one tile is selected at a time: a non-matching click moves the selection to
				// this tile.
				if ((targetTile == null) || (targetTile.id != this.id))
				{
					// either no other tile is currently switched on or the tiles have not the same id
					// deselect the old one if allocated
					if(targetTile != null)	targetTile.selectOff();
					selectOn();
				}
				else
				{
					// matching id's and this tile is selectable
					// inform logic about correct action
					if (myFactory.gameStateManager != null)
						myFactory.gameStateManager.scoreManager.tileAssignedCorrectly();
					
					// setup the partner tile
					savedTile = targetTile;
					savedTile.savedTile = this;
					
					// animate tiles flying forwards
					float zTarget = Mathf.Max(targetTile.startPos.z-this.moveDelta, this.startPos.z-this.moveDelta);
					iTween.MoveTo(targetTile.box, iTween.Hash ("x", targetTile.startPos.x, "y", targetTile.startPos.y, "z", zTarget, "time", this.moveTime, "easetype", "easeinquart", "space", Space.World));
					// Only this tile's tween calls back, through the box's nowStartMovingCaller,
					// so the removal runs once per pair.
					iTween.MoveTo(this.box, iTween.Hash("x", this.startPos.x, "y", this.startPos.y, "z", zTarget, "time",this.moveTime ,"easetype", "easeinquart", "oncomplete", "nowStartMovingCaller", "oncompletetarget", this.box, "space", Space.World));
				}
			}
		}
	}
	
	
	/// <summary>
	/// Called when the fly-in ends. Both tiles are deactivated before the active count is taken, so
	/// the last pair leaves zero and opens the score screen.
	/// </summary>
	public void nowStartMoving ()
	{
		// set both tiles inactive
		deactivate();
		savedTile.deactivate();
		
		// animate the tiles flying away (adding physics and forces of falling away)
		myFactory.animationLovingTiles(this.box, savedTile.box);
		
		// check if this was the final pair of tiles (level completed)
		if(myFactory.getNumberOfActiveTiles() == 0)
			myFactory.gameStateManager.showScoreScreen();
	}
	
}
