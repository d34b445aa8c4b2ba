using UnityEngine;
using System.Collections.Generic;


/*
 * 
 * MahjongTileFactory.cs
 * 
 * Holds all tiles, provide support for tile assignment and animation as well as tile based operations (find selected tiles, ...)
 */ 

[System.Serializable]
public class MahjongTileFactory {

		
	
	/// <summary>
	/// Not serialized, so the list is rebuilt by add calls rather than restored from saved data.
	/// </summary>
	[System.NonSerialized]												// do not serialize this list
	public					List<MahjongTile>	tiles;					// mahjong tiles stored here
	public					GameStateManager	gameStateManager;		// reference to the manager
	
	
	// construct everything in the global game wide tileFactory object
	public			MahjongTileFactory				()
	{
		this.tiles = new List<MahjongTile>();
	}
	
	
	// initializer
	public void Init()
	{
		GameObject gameState = GameObject.Find("gameStateManager");
		if(gameState != null)
			gameStateManager = (GameStateManager)(gameState.GetComponent(typeof(GameStateManager)));
	}
	
	
	// add tile
	public void add(int gridLevel, int gridX, int gridY, int marker)
	{
		MahjongTile tile		= new MahjongTile();
		tile.gridLevel			= gridLevel;
		tile.gridX				= gridX;
		tile.gridY				= gridY;
		tile.marker				= marker;
		tile.myFactory			= this;
		// Tiles start with id 0; the assignment step fills ids in afterwards.
		tile.active				= true;
		
		tiles.Add(tile);
	}
	
	// clear all added tiles
	public void clear()
	{
		this.tiles.Clear();
	}
	
	// returns the tile located at a mehted index or null, if index is invalid
	//	ATTENTION! CAN CONTAIN NULL VALUES, which have been removed the previous level true different algorithm here
	public MahjongTile getTileUsingIndex(int index)
	{
		// Negative indexes are not checked and throw.
		if(index < this.tiles.Count)
		{
			return this.tiles[index];
		}
		else
		{
			return null;
		}
	}
	
	// Get the next non assigned tile (only used by AssignLevel)
	public MahjongTile getNextNonAssignedTile()
	{
		for(int i=0; i<this.tiles.Count; i++)
		{
			if(this.tiles[i].id == 0)
			{
				return this.tiles[i];
			}
		}
		return null;
	}
	
	// returns the first non assigned tile with the passed marker (used by AssignLevel)
	public MahjongTile getTileUsingMarker(int marker)
	{
		// Random.Range with ints excludes the upper bound, so the last tile is never the starting
		// point; the second loop still reaches it. With an empty list this is Range(0,-1), which
		// the loops then skip.
		var i = Random.Range(0, this.tiles.Count-1);
		// go through all tiles starting from a random index
		for(var curr = i; curr<this.tiles.Count; curr++)
		{
			if(this.tiles[curr] != null)
			{
				if((this.tiles[curr].marker == marker) && (this.tiles[curr].id == 0))
				{
					return this.tiles[curr];
				}
			}
		}
		// if nothing is found repeat the loop through everything from the beginning
		for(var curr1 = 0; curr1<this.tiles.Count; curr1++)
		{
			if(this.tiles[curr1] != null)
			{
				if((this.tiles[curr1].marker == marker) && (this.tiles[curr1].id == 0))
				{
					return this.tiles[curr1];
				}
			}
		}
		return null;
		
	}
	
	// count how many tiles are added
	public int getNumberOfTiles()
	{
		return this.tiles.Count;
	}
	
	// count only the active tiles
	public int getNumberOfActiveTiles()
	{
		int numberOfActiveTiles = 0;
		for(int i = 0; i<this.tiles.Count; i++)
		{
			// Every tile is dereferenced here, so this and the selection methods assume the list
			// holds no nulls.
			if(this.tiles[i].active)
			{
				numberOfActiveTiles += 1;
			}
		}
		return numberOfActiveTiles;
	}
	
	// returns the selected tile or null if nothing is selected
	public MahjongTile getSelectedTile()
	{
		foreach (MahjongTile currTile in this.tiles)
		{
			if(currTile.isSelected())
			{
				return currTile;
			}
		}
		return null;
	}
	
	// checks if a tile is selectable by pure game logic
	public bool isThisSelectable(MahjongTile targetTile)
	{
		// A tile is locked only when active tiles sit directly left and right of it on the same
		// level and row; one free side is enough. Tiles on other levels are not considered.
		bool selectable = true;
		bool leftNeighbourFound = false;
		bool rightNeighbourFound = false;
		
		// go through all tiles and check if there are active neighbours on the left or right side of the target tile
		foreach (MahjongTile currTile in this.tiles)
		{
			if(currTile.active)
			{
				if(currTile.gridLevel == targetTile.gridLevel)
				{
					if(currTile.gridY == targetTile.gridY)
					{
						if(currTile.gridX == targetTile.gridX-1)
						{
							leftNeighbourFound = true;
							// save a reference of the active left neighbour
							targetTile.leftNeighbour = currTile;
						}
						if(currTile.gridX == targetTile.gridX+1)
						{
							rightNeighbourFound = true;
							// save a reference of the active right neighbour
							targetTile.rightNeighbour = currTile;
						}
					}
				}
			}
		}
		if( (leftNeighbourFound == true) && (rightNeighbourFound == true) )
		{
			// locked here
			selectable = false;
		}
		return selectable;
	}
	
	
	// let the removed tiles fly away
	public void animationLovingTiles(GameObject box1, GameObject box2)
	{
		// calculate the direction to each
		Vector3 currDirection = (box2.transform.position - box1.transform.position);
		currDirection.Normalize();
		// Adding the rigidbody here is what enables the collision callbacks in MahjongTileBox.
		box1.AddComponent(typeof(Rigidbody));
		box1.GetComponent<Rigidbody>().useGravity = false;
		box1.GetComponent<Rigidbody>().AddForce( currDirection *40, ForceMode.Impulse);
		
		box2.AddComponent(typeof(Rigidbody));
		box2.GetComponent<Rigidbody>().useGravity = false;
		box2.GetComponent<Rigidbody>().AddForce(-currDirection *40, ForceMode.Impulse);
		
	}

}
