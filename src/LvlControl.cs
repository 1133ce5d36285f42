/*
 * Runs the start and end of a level. Awake plays a random start-up clip and works out the
 * neighbouring level numbers from GameData.GameLvL. Update watches GameData.hasWon and hasLost,
 * shows a message through guiText, then loads the scene "LvL" plus a number on 'n', 'l' or 'r'.
 * Escape opens a quit prompt: a second Escape loads LvL0, and 'n' closes it.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo;
using UnityScript.Lang;

[System.Serializable]
public class LvlControl : MonoBehaviour
{

	int scrWidth;
	int scrHeight;

	public AudioClip[] startUp;
	public AudioClip[] lost;
	public AudioClip segKill;

	public GameObject gameData;
	int nextLevel;
	int lastLevel;

	bool gameEnded;
	bool displayed;

	bool hasWon;
	bool hasLost;

	string infoStr;

	bool quitAsk;

	public virtual void Awake()
	{        
		this.scrWidth = Screen.width;
		this.scrHeight = Screen.height;
		this.gameData = GameObject.FindGameObjectWithTag("GameData");
		this.infoStr = string.Empty;

		// nextLevel wraps past 9 to 0; with GameLvL 9 it is 0, which chooses the completion
		// message on a win.
		this.nextLevel = gameData.GetComponent<GameData>().GameLvL+1;

		this.lastLevel = gameData.GetComponent<GameData>().GameLvL-1;
		if(this.nextLevel > 9)
		{
			this.nextLevel = 0;
		}

		this.audio.clip = this.startUp[UnityEngine.Random.Range(0,this.startUp.Length)];
		this.audio.volume = 1;
		this.audio.Play();
	}

	public virtual void Update()
	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The first Escape only arms the prompt; the next Escape loads the menu.
			if(this.quitAsk == false)
			{
				this.quitAsk = true;
			}
			else
			{
				Application.LoadLevel("LvL0");
			}
		}

		if(this.quitAsk == true)
		{
			//pre init the go to main menu

			this.guiText.text = "Confirm return to main menu (ESC = Yes / N = Cancel)...";

			if(Input.GetKeyUp("n"))
			{
				this.quitAsk = false;
				// Closing the prompt puts back any end message already built.
				this.guiText.text = this.infoStr;
			}
		}
		// Level-change keys only work once the end message is on screen and no quit prompt is
		// open, nor closed this frame, so the 'n' that cancels it loads nothing.
		else if(this.displayed == true && this.quitAsk == false)
		{
			if(this.hasWon == true && Input.GetKeyUp("n"))
			{
				Application.LoadLevel("LvL" + nextLevel);
			}
			else if(this.hasLost == true && Input.GetKeyUp("l"))
			{
				Application.LoadLevel("LvL" + this.lastLevel);
			}
			else if(this.hasLost == true && Input.GetKeyUp("r"))
			{
				Application.LoadLevel("LvL" + gameData.GetComponent<GameData>().GameLvL);
			}

			this.scrWidth = Screen.width;
			this.scrHeight = Screen.height;

			// The x terms always cancel to 0. y is -0.45 of the screen height, so 1080 pixels
			// gives -486.
			float newX = (-0.5f * this.scrWidth) + (this.scrWidth * 0.5f);
			Vector2 offset = this.guiText.pixelOffset;
			offset.x = newX;
			this.guiText.pixelOffset = offset;

			float newY = (-0.5f * this.scrHeight) + (this.scrHeight * 0.05f);
			offset = this.guiText.pixelOffset;
			offset.y = newY;
			this.guiText.pixelOffset = offset;

			// For example, 1366x768 fails the first test and passes the second, so it gets 26.
			if(Screen.width <= 1280 || Screen.height < 500)
			{
				this.guiText.fontSize = 22;
			}
			else if(Screen.width < 1600 || Screen.height < 900)
			{
				this.guiText.fontSize = 26;
			}
			else
			{
				this.guiText.fontSize = 30;
			}
		}
		else if(this.quitAsk == false)
		{
			// The end state is found on one frame and shown on the next, so level keys only work
			// from that later frame.
			if(this.gameEnded == true)
			{
				this.guiText.text = this.infoStr;
				this.displayed = true;
			}
			else if(gameData.GetComponent<GameData>().hasWon)
			{
				this.gameEnded = true;
				this.hasWon = true;
				if(this.nextLevel == 0)
				{
					this.infoStr = "All infected files recovered. You may now close this utility, or press 'n'.";
				}
				else
				{                            
					this.infoStr = "Press 'n' to load the next infected file for recovery." ;
				}
			}
			else if(gameData.GetComponent<GameData>().hasLost)
			{
				this.gameEnded = true;
				this.hasLost = true;
				// A lastLevel of 0 makes 'l' load LvL0.
				if(this.lastLevel == 0)
				{
					this.infoStr = "File Quarantined:  Press 'l' to review instructions before continuing.";
				}
				else
				{
					this.infoStr = "File Quarantined: Press 'l' to practice on a less difficult files.\n";
					this.infoStr += "Or press 'r', to reset.\n";
				}
			}
		}
	}

	/// <summary>
	/// The bool argument is not read.
	/// </summary>
	public virtual void killSegSound(bool ignore)
	{
		this.audio.clip = this.segKill;
		this.audio.volume = 1;
		this.audio.Play();
	}

	public virtual void lostSound(bool ignore)
	{
		this.audio.clip = this.lost[UnityEngine.Random.Range(0,this.lost.Length)];
		this.audio.volume = 0.65f;
		this.audio.Play();
	}

}
