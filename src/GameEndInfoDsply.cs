/*
 * Shows the end-of-round message. Awake finds the GameData and AmmoData objects by tag, and Start
 * places the text. Update rebuilds the message each frame from hasWon, hasLost and the AmmoDsply
 * percChargeAmmo value, then picks a font size from the screen size.
 */
using UnityEngine;

[System.Serializable]
public class GameEndInfoDsply : MonoBehaviour {
	
	public int scrWidth;
	public int scrHeight;
	public GameObject gameData;
	public GameObject ammoData;
	
	public void Awake(){
		gameData = GameObject.FindGameObjectWithTag("GameData");
		ammoData = GameObject.FindGameObjectWithTag("AmmoData");
	}

	// Use this for initialization
	public void Start () {
		// The x terms cancel to 0, and y works out to 0.2 of scrHeight, for example 200 for a
		// height of 1000.
		float scrX = -0.5f * scrWidth + scrWidth * 0.5f;
		Vector2 offset = guiText.pixelOffset;
		offset.x = scrX;
		guiText.pixelOffset = offset;
		float scrY = -0.5f * scrHeight + scrHeight * 0.7f;
		offset = guiText.pixelOffset;
		offset.y = scrY;
		guiText.pixelOffset = offset;
	}
	
	public void Update(){
		string display = string.Empty;
		float num = 0f;
		if (((GameData)gameData.GetComponent("GameData")).hasWon) {
			num = ((AmmoDsply)ammoData.GetComponent("AmmoDsply")).percChargeAmmo;
			if (num == 0) {
				display = "The file has been sucessfully recovered with no preventable data loss!";
			} else {
				display = "The file was partially recovered with " + num.ToString(".#") + "% of tollerable data loss.";
			}
		}
		// Checked after the win test, so if both flags were set the lost message would replace the
		// won one.
		if (((GameData)gameData.GetComponent("GameData")).hasLost) {
			num = ((AmmoDsply)ammoData.GetComponent("AmmoDsply")).percChargeAmmo;
			if (num == 100) {
				display = "The file became to corrupt to recover any data, and is now junk.";
			} else {
				display = "The trojan attempted to activated a portion of a embeddend virus,\n" +
					"     --> the file was locked to maintain system integrety.";
			}
		}
		
		guiText.text = display;
		
		
		// Example: a 1440 by 900 screen fails the first test and passes neither part of the
		// second, giving size 30; a 1440 by 800 screen gives 26.
		if (Screen.width <= 1280 || Screen.height < 500) {
			guiText.fontSize = 22;
		} else if (Screen.width < 1600 || Screen.height < 900) {
			guiText.fontSize = 26;
		} else {
			guiText.fontSize = 30;
		}
	}
	
	public void Main () {
		scrWidth = Screen.width;
		scrHeight = Screen.height;
	}
}
