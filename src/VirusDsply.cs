using System;
using UnityEngine;

[Serializable]
public class VirusDsply : MonoBehaviour
{
	
	public float enemDead;
	public float enemInit;
	public float percEnemDead;
	public UnityScript.Lang.Array aliveViruses;
	public string dsplyText;
	public int i = 0;
	
	public int scrWidth;
	public int scrHeight;
	
	public GameObject gameData;
	
	/**Start
	*  Do not need but created from Unity
	*
	**/
	public virtual void Start ()
	{
	}
	/** Awake
	* finds the game object, and sets up storage viable for updates
	**/
	public virtual void Awake ()
	{
		// Requires an object tagged GameData with a GameData component; Awake calls enmDeadFrac at
		// once, so it must exist before this object wakes.
		gameData = GameObject.FindGameObjectWithTag("GameData");
		enmDeadFrac();
	}
	/** enmDeadFrac
	*  finds percentage of enemies dead.
	**/
	public virtual void enmDeadFrac()
	{
		enemDead = ((GameData)gameData.GetComponent("GameData")).totalDeadViruses;
		enemInit = ((GameData)gameData.GetComponent("GameData")).totalViruses;
		// Checks the dead count, not the total; with no kills this avoids 0/0, e.g. 3 dead of 12
		// gives 25.
		if(enemDead != 0){
			percEnemDead = enemDead/enemInit*100;
		}else{
			percEnemDead = 0;
		}
	}
	/** Update
	*  Calls enemDeadFrac and finds out viruses that are alive
	*  and also sets pixel for text placement.
	**/
	public virtual void Update ()
	{
		enmDeadFrac();
		// "#0" rounds to a whole number, e.g. 24.6 shows as 25%.
		dsplyText = "Virus Killed: " + percEnemDead.ToString("#0") + "%" +"\n"
						+"Alive Segments: "+((GameData)gameData.GetComponent("GameData")).aliveVirusesStr();
		
		guiText.text = dsplyText;
		
		scrWidth = Screen.width;
		scrHeight = Screen.height;
		// 85% across from the left and 85% up from the bottom, placing the display top-right.
		var horPos = -0.5f * scrWidth+ scrWidth * 0.85f;
		var pixel = guiText.pixelOffset;
		pixel.x = horPos;
		guiText.pixelOffset = pixel;
		
		var botPos = -0.5f * scrHeight + scrHeight * 0.85f;
		var pixel2 = guiText.pixelOffset;
		pixel2.y = botPos;
		guiText.pixelOffset = pixel2;	
		
		if(Screen.width <= 1280 || Screen.height < 500)
		{
			guiText.fontSize = 22;
		}else if(Screen.width < 1600 || Screen.height < 900)
		{
			guiText.fontSize = 26;
		}else
		{
			guiText.fontSize = 30;		
		}
		
	}
	/** Main
	*   Created from Unity
	**/
	public virtual void Main ()
	{
	}
}
