/*
 * Sets up and tracks one round of a grid game. Awake picks the level's settings from GameLvL, adds
 * random variation, and builds landMap as rows lists of cols LandSeg cells. It then places each
 * virus at random spots that willFit accepts, and creates one landPrefab instance per cell whose
 * LandData links back to the cell and to this component. Later, pulseApply marks cells,
 * virusAliveCount sets hasWon, and checkLost sets hasLost; both flags clear canClick.
 * aliveVirusesStr builds a coloured summary of the surviving viruses.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class GameData : MonoBehaviour {
	public AudioClip killSeg;
	

	public int GameLvL;
	//EDITABLE VARIABLES
	public int cols;								//Number of Cols.......<<<<<<EDITABLE!
	public int rows;								//Number of Rows.......<<<<<<EDITABLE!
	public int detectAmmo;
	public int chargeAmmo;
	public int gameCountDown;



	//TIMING .... EDITABLE VARIABLES
	public float flipPause;



	//RANDOMOSITY LEVELS...<<<<<<<<<<<<<<<< ALSO EDITABLE
	public int colsRand ;
	public int rowsRand;
	public int detectRand;
	public int chargeRand;
	public int clockRand;
	public int virRandSize;
	//EDITABLE VARIABLES





	//VIRUS QUANTITY AND SIZES.... DONT TOUCH
	public Array bunkerSizes;
	public GameObject landPrefab;
	public int totalSpots;
	public int totalViruses;
	public int totalDeadViruses;
	public Array virusSizeData;				//This stores all of the different sizes of the viruses
	
	
	
	
	
	//GAMEPLAY ALLOWED OR NOT
	public bool canClick;
	public ArrayList landMap ;				//This is the overall playing field
	public Array VirusMap;					//This stores the virus objects
	public bool hasWon;
	public bool hasLost;
	//GAMEPLAY ALLOWED OR NOT
	
	
	
	
	private focusControl focus;
	
	
	/// <summary>
	/// Defaults kept when GameLvL matches no level in Awake; totalSpots here uses the default 10 by
	/// 10 grid and is recomputed in Awake.
	/// </summary>
	public GameData () {
		cols = 10;
		rows = 10;
		detectAmmo = 15;
		chargeAmmo = 30;
		gameCountDown = 120;

		flipPause = 1.33f;

		colsRand = 2;
		rowsRand = 2;
		detectRand = 2;
		chargeRand = 2;
		clockRand = 10;
		virRandSize = 1;
		totalSpots = cols * rows;
	}

	/// <summary>
	/// Maps a direction letter to the x step: e gives +1, w gives -1, n and s give 0, and any other
	/// string logs and also gives 0.
	/// </summary>
	public int VirusDirectionX ( string direction  ){
		int n = 0;
		if (direction == "n") {
		} else if (direction == "s") {
		} else if (direction == "e") {
			n = 1;
		} else if (direction == "w") {
			n = -1;
		} else {
			Debug.Log("Illegal direction passed to Virus Constructor X");
		}
		return n;
	}
	/// <summary>
	/// Same mapping for the y step: n gives +1, s gives -1, e and w give 0, and any other string
	/// logs and gives 0.
	/// </summary>
	public int VirusDirectionY ( string direction  ){
		int n = 0;
		if (direction == "n") {
			n = 1;
		} else if (direction == "s") {
			n = -1;
		} else if (direction == "e") {
		} else if (direction == "w") {
		} else {
			Debug.Log("Illegal direction passed to Virus Constructor Y");
		}
		return n;
	}

	public string RandomDirection (){
		// Random.Range with int bounds excludes the upper bound, so n is 0 to 3 and each of the
		// four letters can come back.
		int n = Random.Range(0, 4);
		return n == 0 ? "n" : n == 1 ? "s" : n == 2 ? "e" : "w";
	}

	/// <summary>
	/// Walks length cells from the start one step at a time and fails on the first cell outside the
	/// grid or already holding a virus; x is checked against rows and y against cols because
	/// landMap is indexed by row, then column. Example: start (8,2), length 3, direction e on a 10
	/// by 10 grid visits x 8, 9, 10 and fails at 10. A length of 0 returns true without checking
	/// anything.
	/// </summary>
	public bool willFit ( int startX  ,  int startY  ,  int length  ,  string direction  ){
		int x = startX;
		int y = startY;
		int stepX = VirusDirectionX(direction);
		int stepY = VirusDirectionY(direction);
		for (int segment = 0; segment < length; segment++) {
			if (x < 0 || x >= rows) {
				return false;
			}
			if (y < 0 || y >= cols) {
				return false;
			}
			if (((LandSeg)((Array)landMap[x])[y]).hasVirus) {
				return false;
			}
			x = x + stepX;
			y = y + stepY;
		}
		return true;
	}







	public void Awake () {
		// Makes the countdown an absolute time, but levels 1 to 9 overwrite it below, so only the
		// fallback branch keeps this value.
		gameCountDown = (int)(gameCountDown + Time.time);
		landMap = new ArrayList();
		GameObject land = null;
		Array array = null;
		Virus virus = null;
		int allowedSizeDifference = 0;
		
		Debug.Log(GameLvL);
		// Each level sets grid size, ammo, clock and the ranges of random extras; any other
		// GameLvL only gets one size-8 virus and keeps the current field values.
		if (GameLvL == 1) {
			bunkerSizes = new Array() { 3, 4, 5 };
			cols = 10;
			rows = 10;
			detectAmmo = 10;
			chargeAmmo = 5;
			gameCountDown = 60;
			
			colsRand = 0;
			rowsRand = 0;
			detectRand = 0;
			chargeRand = 0;
			clockRand = 10;
			virRandSize = 1;
			

		} else if (GameLvL == 2) {
			bunkerSizes = new Array() { 2, 4, 5, 6 };
			cols = 10;
			rows = 10;
			detectAmmo = 5;
			chargeAmmo = 7;
			gameCountDown = 40;
			
			colsRand = 3;
			rowsRand = 3;
			detectRand = 1;
			chargeRand = 3;
			clockRand = 15;
			virRandSize = 2;
		} else if (GameLvL == 3) {
			bunkerSizes = new Array() { 4, 5, 6, 5, 2 };
			cols = 14;
			rows = 14;
			detectAmmo = 10;
			chargeAmmo = 5;
			gameCountDown = 60;
			
			colsRand = 0;
			rowsRand = 0;
			detectRand = 0;
			chargeRand = 1;
			clockRand = 15;
			virRandSize = 2;
		} else if (GameLvL == 4) {
			bunkerSizes = new Array() { 8, 8, 8 };
			cols = 14;
			rows = 14;
			detectAmmo = 4;
			chargeAmmo = 3;
			gameCountDown = 35;
			
			colsRand = 0;
			rowsRand = 0;
			detectRand = 0;
			chargeRand = 1;
			clockRand = 10;
			virRandSize = 2;
		} else if (GameLvL == 5) {
			bunkerSizes = new Array() { 2, 3, 4, 5, 6 };
			cols = 14;
			rows = 14;
			detectAmmo = 8;
			chargeAmmo = 8;
			gameCountDown = 60;
			
			colsRand = 2;
			rowsRand = 2;
			detectRand = 2;
			chargeRand = 1;
			clockRand = 20;
			virRandSize = 3;
		} else if (GameLvL == 6) {
			bunkerSizes = new Array() { 4, 6, 4 };
			cols = 10;
			rows = 10;
			detectAmmo = 4;
			chargeAmmo = 3;
			gameCountDown = 20;
			
			colsRand = 3;
			rowsRand = 3;
			detectRand = 0;
			chargeRand = 0;
			clockRand = 5;
			virRandSize = 1;
		} else if (GameLvL == 7) {
			bunkerSizes = new Array() { 6, 5, 3, 3, 5, 9 };
			cols = 18;
			rows = 18;
			detectAmmo = 7;
			chargeAmmo = 8;
			gameCountDown = 80;
			
			colsRand = 3;
			rowsRand = 3;
			detectRand = 2;
			chargeRand = 4;
			clockRand = 15;
			virRandSize = 3;
		} else if (GameLvL == 8) {
			bunkerSizes = new Array() { 4, 5, 6, 7, 3, 3 };
			cols = 11;
			rows = 18;
			detectAmmo = 9;
			chargeAmmo = 6;
			gameCountDown = 60;
			
			colsRand = 0;
			rowsRand = 4;
			detectRand = 3;
			chargeRand = 4;
			clockRand = 0;
			virRandSize = 1;	
		} else if (GameLvL == 9) {
			bunkerSizes = new Array() { 2, 2, 2, 3, 3, 3, 4, 6 };
			cols = 18;
			rows = 18;
			detectAmmo = 20;
			chargeAmmo = 3;
			gameCountDown = 90;
			
			colsRand = 3;
			rowsRand = 3;
			detectRand = 0;
			chargeRand = 2;
			clockRand = 40;
			virRandSize = 1;
		} else {
			bunkerSizes = new Array() { 8 };
		}
		
		
		// Sizes above 2 grow by Random.Range(0, virRandSize), which excludes the top, so
		// virRandSize 1 adds nothing and 2 adds 0 or 1. Example: level 5 size 6 with virRandSize 3
		// ends as 6, 7 or 8.
		for (int j = 0; j < bunkerSizes.length; j++ ) {
			allowedSizeDifference = System.Convert.ToInt32(bunkerSizes[j]);
			if (allowedSizeDifference > 2) {
				allowedSizeDifference = allowedSizeDifference + Random.Range(0,virRandSize);
				bunkerSizes[j] = allowedSizeDifference;
			}
		}
		
		
		
		
		
		// Each value gains from 0 up to one less than its range, so a range of 1 adds nothing;
		// this runs before the grid is built, so landMap and totalSpots use the final sizes.
		cols += Random.Range(0, colsRand);
		rows += Random.Range(0, rowsRand);
		detectAmmo += Random.Range(0, detectRand);
		chargeAmmo += Random.Range(0, chargeRand);
		gameCountDown += Random.Range(0, clockRand);
		
		// Needs an object tagged Focus with a focusControl component, which receives the final row
		// and column counts before RSF runs.
		focus = (focusControl)GameObject.FindGameObjectWithTag("Focus").GetComponent("focusControl");
		focus.x = rows;
		focus.y = cols;
		focus.RSF();
		gameCountDown += 4;
		totalSpots = cols * rows;
		// Each landMap entry is one row holding cols LandSeg cells, so cells are read as
		// landMap[x][y].
		for (int k = 0; k < rows; k++) {
			array = new Array();
			landMap.Add(array);
			for (int l = 0; l < cols; l++) {
				((Array)landMap[k]).Add(new LandSeg());
			}
		}
		VirusMap = new Array();
		int size = 0;
		string direction = null;
		int row = 0;
		int col = 0;
		// Each virus keeps drawing a new random start and direction, and the loop only ends once
		// willFit accepts a placement.
		for (int m = 0; m < bunkerSizes.Count; m++) {
			size = System.Convert.ToInt32(bunkerSizes[m]);
			direction = RandomDirection();
			row = Random.Range(0, cols);
			col = Random.Range(0, rows);
			for ( ; !willFit(row, col, size, direction); row = Random.Range(0, cols), col = Random.Range(0, rows)) {
				direction = RandomDirection();
			}
			virus = new Virus(row, col, size, direction);
			VirusMap.Add(virus);
		}
		// totalViruses counts segments, not viruses: sizes 3, 4 and 5 give 12.
		totalViruses = 0;
		totalDeadViruses = 0;
		
		foreach (Virus placed in VirusMap) {
			totalViruses += placed.size;
		}
		for (int landX = 0; landX < rows; landX++) {
			for (int landY = 0; landY < cols; landY++) {
				// All instances spawn at this object's position; each LandData gets its cell
				// coordinates and this component, and only cells with a virus copy hasVirus.
				land = (GameObject)Instantiate(landPrefab, this.transform.position, Quaternion.identity);
				LandSeg seg = (LandSeg)((Array)landMap[landX])[landY];
				seg.dat = (LandData)land.GetComponent("LandData");
				seg.dat.x = landX;
				seg.dat.y = landY;
				seg.dat.control = this;
				if (seg.hasVirus) {
					seg.dat.hasVirus = seg.hasVirus;
				}
			}
		}
		// Clicking is enabled only after the grid and viruses exist.
		canClick = true;
	}

	/// <summary>
	/// Marks both the cell record and its scene LandData; dat is assigned in Awake, so this depends
	/// on Awake having run.
	/// </summary>
	public void pulseApply ( int x  ,  int y  ,  string dir  ){
		LandSeg seg = (LandSeg)((Array)landMap[x])[y];
		seg.hasPulse = true;
		seg.pulseDirection = dir;
		seg.dat.hasPulse = true;
	}

	/// <summary>
	/// True when every virus reports isDestroyed, and also when VirusMap is empty.
	/// </summary>
	public bool checkWin (){
		bool allDestroyed = true;
		foreach (Virus virus in VirusMap) {
			if (!virus.isDestroyed) {
				allDestroyed = false;
				break;
			}
		}
		return allDestroyed;
	}

	/// <summary>
	/// Adds one to totalDeadViruses, lets each virus refresh itself through checkIsAlive, then
	/// checks for a win and blocks further clicks if so.
	/// </summary>
	public void virusAliveCount (){
		totalDeadViruses++;
		foreach (Virus virus in VirusMap) {
			virus.checkIsAlive();
		}
		hasWon = checkWin();
		if (hasWon) {
			canClick = false;
		}
	}

	/// <summary>
	/// Shows max, coloured by how much remains: ratio under 0.35 red, up to 0.5 orange, under 0.75
	/// yellow, otherwise plain. Example: a size 4 virus with 2 segments destroyed has ratio 0.5 and
	/// shows an orange 4; with 1 destroyed the ratio is 0.75 and the 4 is uncoloured.
	/// </summary>
	public string colorizePercentage ( float curr  ,  float max  ){
		float ratio = curr / max;
		string result = null;
		if (ratio < 0.35f) {
			result = "<color=Red>" + max.ToString("#0.") + "</color>";
		} else if (ratio <= 0.5f) {
			result = "<color=Orange>" + max.ToString("#0.") + "</color>";
		} else if (ratio < 0.75f) {
			result = "<color=Yellow>" + max.ToString("#0.") + "</color>";
		} else {
			result = max.ToString("#0.");
		}
		return result;
	}

	/// <summary>
	/// Lists the size of each surviving virus, coloured by its remaining segments and followed by
	/// two spaces; gives None! once no virus is left.
	/// </summary>
	public string aliveVirusesStr (){
		string result = string.Empty;
		foreach (Virus virus in VirusMap) {
			if (!virus.isDestroyed) {
				result = result + (colorizePercentage(virus.size - virus.segmentsDestroyed, virus.size) + "  ");
			}
		}
		if (result == string.Empty) {
			result = "None!";
		}
		return result;
	}

	/// <summary>
	/// Loss comes from running out of chargeAmmo or from time since level load passing
	/// gameCountDown; it blocks clicking and requires the LvLData object to handle lostSound.
	/// </summary>
	public void checkLost (){
		if (chargeAmmo <= 0 || gameCountDown - Time.timeSinceLevelLoad < 0) {
			hasLost = true;
			canClick = false;
			GameObject.FindGameObjectWithTag("LvLData").SendMessage("lostSound", true, SendMessageOptions.RequireReceiver);
		}
	}
}
