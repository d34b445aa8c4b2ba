using UnityEngine;

/*
 * MahjongTileBox.cs
 * 
 * Manages visible/ not visible selection frames, some animations like explosions
 */ 

[System.Serializable]
public class MahjongTileBox : MonoBehaviour {
	
	private MahjongTile		myParent;					// tile which is controlled by this tile box object
	public bool				selected;					// currently selected
	/// <summary>
	/// Set after the first partner hit so one pair fires its impulse and particle effect only once.
	/// </summary>
	private bool			bounced = false;
	
	
	
	// switch selection frame on
	public virtual void selectOn()
	{
		selected = true;
		foreach(Transform t in this.transform)
		{
			if(t.name == "_selectionPlane")
			{
				t.GetComponent<Renderer>().enabled = true;
			}
		}
	}
	
	
	// switch selection frame off
	public virtual void selectOff()
	{
		selected = false;
		foreach(Transform t in this.transform)
		{
			if(t.name == "_selectionPlane")
			{
				t.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	
	// deactivate this game tile
	public virtual void deactivate()
	{
		// deactive this box => this is needed to make sure that the animation is using collision detection
		this.enabled 						= false;
		Debug.Log("DISAPPEAR BOX");
		this.gameObject.SetActiveRecursively(false);
		this.gameObject.active 				= false;
	}
	
	
	// Handle tile collision while animation
	public virtual void OnCollisionEnter(Collision collinfo)
	{
		if (bounced)
			return;
		
		// only fire tile animations if we have a true collinfo
		if (myParent == null || myParent.savedTile == null)
			return;
			
		if (collinfo.gameObject == myParent.savedTile.box)
		{
			this.gameObject.AddComponent(typeof(ConstantForce));
			
			// rising up
			this.GetComponent<Rigidbody>().AddForce(-Physics.gravity * 10, ForceMode.Impulse);
			
			// rotate
			this.GetComponent<Rigidbody>().AddForceAtPosition((this.transform.position-collinfo.gameObject.transform.position).normalized*5, collinfo.contacts[0].point, ForceMode.Impulse);
			
			// ensure that flying tiles do not register new collisions
			bounced = true;
			
			// insert particle effect
			MahjongParticleCreator.Instance().CreateEffect(collinfo.contacts[0].point);
		}
	}
	
	
	// On Click (touch on iPad simulated)
	public virtual void OnTouchDown () 
	{
		myParent.select();
	}
	
	/// <summary>
	/// Takes object and casts, so passing anything other than a MahjongTile throws
	/// InvalidCastException.
	/// </summary>
	public virtual void setMyParent(object pMyParent)
	{
		this.myParent = (MahjongTile)pMyParent;
	}
	
	// Selectors (nothing important)
	public virtual void tileLoveFulfilled()
	{
	}
	
	// Start the off-movement of this tile
	public virtual void nowStartMovingCaller () {
		myParent.nowStartMoving();
	}
}
