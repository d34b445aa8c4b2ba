using UnityEngine;

[System.Serializable]
public class MahjongLayoutGrid {
	// grid variables
	public int levels;
	public int width;
	public int height;
	public int tileUnits;
	/// <summary>
	/// Indexed as [level, row, column], so the second index runs below height and the third below
	/// width, as every fill loop reads it.
	/// </summary>
	public int[,,] grid;					//holds the static grid info
	public int twoStarsScore;
	public int threeStarsScore;

    /// <summary>
    /// This constructor leaves twoStarsScore and threeStarsScore at 0, and it does not check that
    /// pGrid's dimensions match pLevels, pHeight and pWidth.
    /// </summary>
    public MahjongLayoutGrid(int pLevels, int pWidth, int pHeight, int pTileUnits, int[,,] pGrid) {
		levels = pLevels;
		width = pWidth;
		height = pHeight;
		tileUnits = pTileUnits;
		grid = pGrid;
	}

	/// <summary>
	/// A name that matches no case sets nothing: the sizes and scores stay 0 and grid stays null.
	/// </summary>
	public MahjongLayoutGrid(string layoutName) {
		// layouts filling
		switch (layoutName) {
			case "3x3basic01":	fill3x3basic01();	break;
			case "4x3basic01":	fill4x3basic01();	break;
			case "4x4basic01":	fill4x4basic01();	break;
			case "4x4basic02":	fill4x4basic02();	break;
		}
	}

	public MahjongLayoutGrid() {
	}

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void fill3x3basic01() {
		// set level dimensions
		levels = 2;
		width = 3;
		height = 3;
		tileUnits = 1;
		twoStarsScore = 100;
		threeStarsScore = 200;

		// notice the inverted depending on view orientation x and y are fitted into height and width (rows and columns)
		int[][][] init = new int [][][] {
			new int[][] { // level 0
				new int[] {1,2,1},
				new int[] {1,2,1},
				new int[] {2,1,2}
			},
			new int[][] { // level 1
				new int[] {0,0,0},
				new int[] {0,1,0},
				new int[] {0,0,0}
			}
		};

		// fill layout
		grid = new int[levels,width,height];
		for (int l = 0; l < levels; l++) {
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					// The init table must hold at least levels blocks, each with height rows of
					// width entries, or this throws IndexOutOfRangeException; extra entries are
					// ignored.
					grid[l,y,x] = init[l][y][x];
				}
			}
		}
	}

	public virtual void fill4x3basic01() {
		// set level dimensions
		levels = 1;
		width = 4;
		height = 3;
		tileUnits = 1;
		twoStarsScore = 100;
		threeStarsScore = 200;
		
		// notice the inverted depending on view orientation x and y are fitted into height and width (rows and columns)
		int[][][] init = new int [][][] {
			new int[][] { // level 0
				new int[] {1,2,2,1},
				new int[] {1,2,2,1},
				new int[] {1,2,2,1}
			}
		};
		
		// fill layout
		grid = new int[levels,height,width];
		// Here the grid is allocated as [levels, height, width] to fit the [l,y,x] indexing, since
		// this layout's rows and columns differ (3 rows of 4).
		for (int l = 0; l < levels; l++) {
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					grid[l,y,x] = init[l][y][x];
				}
			}
		}
	}

	public virtual void fill4x4basic01() {
		// set level dimensions
		levels = 2;
		width = 4;
		height = 4;
		tileUnits = 1;
		twoStarsScore = 200;
		threeStarsScore = 400;

		// notice the inverted depending on view orientation x and y are fitted into height and width (rows and columns)
		int[][][] init = new int [][][] {
			new int[][] { // level 0
				new int[] {1,2,2,1},
				new int[] {1,2,2,1},
				new int[] {1,2,2,1},
				new int[] {1,2,2,1}
			},
			new int[][] { // level 1
				new int[] {0,0,0,0},
				new int[] {0,1,1,0},
				new int[] {0,1,1,0},
				new int[] {0,0,0,0}
			}
		};
		
		// fill layout
		grid = new int[levels,width,height];
		// With width and height both 4, the [levels,width,height] allocation has the same shape as
		// [levels,height,width].
		for (int l = 0; l < levels; l++) {
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					grid[l,y,x] = init[l][y][x];
				}
			}
		}
	}

	public virtual void fill4x4basic02() {
		// set level dimensions
		levels = 2;
		width = 4;
		height = 4;
		tileUnits = 1;
		twoStarsScore = 200;
		threeStarsScore = 400;
		
		// notice the inverted depending on view orientation x and y are fitted into height and width (rows and columns)
		int[][][] init = new int [][][] {
			new int[][] { // level 0
				new int[] {1,2,2,1},
				new int[] {1,2,2,1},
				new int[] {1,2,2,1},
				new int[] {1,2,2,1}
			},
			new int[][] { // level 1
				new int[] {0,1,1,0},
				new int[] {0,1,1,0},
				new int[] {0,1,1,0},
				new int[] {0,1,1,0}
			}
		};
		
		// fill layout
		grid = new int[levels,width,height];
		// Level 1 fills the two middle columns on every row, on top of the level 0 layout.
		for (int l = 0; l < levels; l++) {
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					grid[l,y,x] = init[l][y][x];
				}
			}
		}
	}
}
