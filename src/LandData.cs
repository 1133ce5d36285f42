/*
 * Drives one tile of a grid. Start places the tile from its x and y, and each Update picks a
 * colour from its flags, then moves it one of four ways: a pulse bob, a quarter-turn spin on
 * hover, a snap back to rest, or a slow bob after setDeadVir. A right click spends
 * control.detectAmmo, and PulseInit sends pulses to the four neighbours through
 * control.pulseApply. Once hasPulse turns true, Update starts pushPulse, which forwards the pulse
 * one step in the stored direction. A left-button release runs Detonate. Flags are written both
 * here and on the LandSeg at control.landMap[x][y].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using Boo;
using UnityScript.Lang;

[System.Serializable]
public class LandData : MonoBehaviour
{

	public float sizeMulti;
	public int x;
	public int y;
	/// <summary>
	/// Start sets this to 0.35 s. It is the delay before pushPulse forwards a pulse, and also one
	/// full sine period of the bob and 180 degrees of spin.
	/// </summary>
	public float pulseTime;

	public bool isClicked;
	public bool hasVirus;
	public bool notBombed;
	public bool hasPulse;
	/// <summary>
	/// Makes sure only one pushPulse coroutine runs per pulse; pushPulse clears it when it ends.
	/// </summary>
	public bool initedPulsePushProcess;

	bool played;
	float pulseBumpSize;
	/// <summary>
	/// A sine value in [-1, 1], used as a vertical speed rather than as a position.
	/// </summary>
	float transY;

	float twoPi;

	public bool mouseOver;
	float bumpTime;
	/// <summary>
	/// Resting height, y * 0.4, so tiles further along z rest higher; for example y = 5 gives 2.0.
	/// </summary>
	float defY;

	float degRot;
	bool rotControlBool;
	bool mouseStillOver;
	float mouseOverRotPeriod;
	/// <summary>
	/// Picked by Random.Range(0, 6), whose int upper bound is exclusive, so it is 0 to 5: plus or
	/// minus about x, y and z.
	/// </summary>
	int rotateDir;
	float totalRotate;

	/// <summary>
	/// -1 until the cursor leaves while clicks are allowed; it drives the yellow-to-blue fade.
	/// </summary>
	float timeLastSelected;

	Color currColor;
	Color pastColor;
	public AudioClip pingVir;
	public AudioClip killVir;
	public AudioClip killData;
	public AudioClip highlighted;

	float timeSegKilled;
	bool segKilledFlag;
	public bool shutdownSig;

	bool contDeadVir;

	/// <summary>
	/// Marks the tile as displaced, so the rest branch in Update restores its height and rotation
	/// once.
	/// </summary>
	bool hasMoved;

	float timeOn;
	bool viewable;

	public GameData control;

	public virtual void  Awake()
	{
		// A random reveal delay, so tiles appear at staggered times.
		this.timeOn = UnityEngine.Random.Range(0.4f, 1.75f);
		this.viewable = false;
	}

	public virtual void  Start()
	{

		this.pulseTime = 0.35f;
		this.pulseBumpSize = 1.5f;


		this.transY = 0;

		this.twoPi = 6.2831855f;

		this.bumpTime = 0;
		this.defY = this.y * 0.4f;

		this.degRot = 0;
		this.rotControlBool = false;
		this.mouseStillOver = false;
		this.mouseOverRotPeriod = 0.8f;
		this.rotateDir = 0;
		this.totalRotate = 0;

		this.timeLastSelected = -1;

		this.timeSegKilled = -1;
		this.segKilledFlag = false;

		this.contDeadVir = false;

		this.hasMoved = false;


		// With x = 3, y = 2 and sizeMulti = 1.5, the tile lands at (4.5, 0.8, 3.0).
		float newX = this.x * this.sizeMulti;
		Vector3 pos = transform.position;
		pos.x = newX;
		transform.position = pos;

		float newY = this.defY;
		pos = transform.position;
		pos.y = newY;
		transform.position = pos;

		float newZ = this.y * this.sizeMulti;
		pos = transform.position;
		pos.z = newZ;
		transform.position = pos;
	}

	public virtual void setHasPulse(bool stat)
	{
		this.hasPulse = stat;
	}

	public virtual void setDeadVir(bool stat)
	{
		this.contDeadVir = stat;
		// segKilledFlag makes only the first true call record the kill time and snap the height;
		// later calls keep the first time, which sets the phase of the bob in Update.
		if(this.contDeadVir == true && this.segKilledFlag == false)
		{
			this.timeSegKilled = Time.timeSinceLevelLoad;
			this.segKilledFlag = true;

			Vector3 pos = this.transform.position;
			pos.y = this.defY;
			this.transform.position = pos;
		}
	}

	public virtual void setNotBombed(bool stat)
	{
		this.notBombed = stat;
	}

	public virtual void Update()
	{
		if(this.initedPulsePushProcess == false && this.hasPulse == true)
		{  
			this.initedPulsePushProcess = true;
			// The flag set just above keeps later frames from starting a second pushPulse while
			// this one waits.
			this.StartCoroutine(pushPulse());
		}

		if(Input.GetMouseButtonDown(1) && this.mouseOver == true && this.control.detectAmmo > 0)
		{
			this.StartCoroutine(PulseInit());
		}

		// This is 0 at the moment of exit and reaches 1 after mouseOverRotPeriod * 0.5 = 0.4 s;
		// 0.2 s after exit it gives 0.5, halfway between yellow and blue.
		float rotTimeFactor = (Time.timeSinceLevelLoad - this.timeLastSelected) / (this.mouseOverRotPeriod * 0.5f);

		// Holding ']' shows infected tiles in magenta through currColor, so the frame after the
		// key is released rewrites the real colour.
		if(Input.GetKey("]") && this.hasVirus == true)
		{
			this.currColor = Color.magenta;
			this.pastColor = Color.blue;
		}
		else if(Time.timeSinceLevelLoad < this.timeOn + 2.5f)
		{
			if(Time.timeSinceLevelLoad > this.timeOn)
			{
				if(this.viewable == false)
				{
					this.renderer.enabled = true;
					this.viewable = true;
				}

				// The blend fraction is t / (timeOn + 2.5), so it starts at timeOn / (timeOn +
				// 2.5) at reveal. With timeOn = 1, t = 1.75 is half white and half blue, and full
				// blue comes at 3.5 s.
				this.currColor = ( (1 - (Time.timeSinceLevelLoad / (this.timeOn+2.5f))) * Color.white) + ( (Time.timeSinceLevelLoad / (this.timeOn+2.5f)) * Color.blue);
			}
			else
			{
				this.renderer.enabled = false;
			}
		}
		else if(this.contDeadVir == true)
		{
			// The first matching case wins: dead virus, then pulse, then bombed, then hover, then
			// the fade, then plain blue.
			this.currColor = Color.green;
		}
		else if(this.hasPulse == true && this.hasVirus == false)
		{
			this.currColor = Color.cyan;
		}
		else if(this.hasPulse == true && this.hasVirus == true && this.notBombed == true)
		{
			this.currColor = Color.magenta;
		}
		else if(this.notBombed == false && this.hasVirus == false)
		{
			this.currColor = Color.gray;
		}
		else if(this.notBombed == false && this.hasVirus == true)
		{
			this.currColor = Color.red;
		}        
		else if(this.mouseOver == true && this.control.canClick == true)
		{
			this.currColor = Color.yellow;
		}
		else if(rotTimeFactor < 1 && this.notBombed == true)
		{
			this.currColor = ((1 - rotTimeFactor) * Color.yellow + (rotTimeFactor) * Color.blue);
		}
		else if(this.notBombed == true)
		{
			this.currColor = Color.blue;
		}

		// The material is written only when the chosen colour changes.
		if(this.pastColor != this.currColor)
		{
			this.pastColor = this.currColor;
			this.renderer.material.color = this.currColor;
			this.played = false;
		}

		if(this.hasPulse == true)
		{
			// 180 / 0.35 is about 514 degrees per second of spin while pulsing.
			this.degRot = (180/this.pulseTime) * Time.deltaTime;
			this.bumpTime += Time.deltaTime;
			this.transY = Mathf.Sin((1/this.pulseTime)*this.twoPi*this.bumpTime);

			if(this.hasVirus == true && this.notBombed == true)
			{
				// A live infected tile bobs ten times as high as a clean one, and a bombed
				// infected tile five times.
				float newY = transform.position.y + (this.transY * Time.deltaTime * this.pulseBumpSize * 10);
				Vector3 pos = transform.position;
				pos.y = newY;
				transform.position = pos;
			}
			else if(this.hasVirus == true)
			{
				float newY = transform.position.y + (this.transY * Time.deltaTime * this.pulseBumpSize * 5);
				Vector3 pos = transform.position;
				pos.y = newY;
				transform.position = pos;
			}
			else
			{
				float newY = transform.position.y + (this.transY * Time.deltaTime * this.pulseBumpSize);
				Vector3 pos = transform.position;
				pos.y = newY;
				transform.position = pos;
			}
			this.transform.Rotate(0, this.degRot, 0);

			this.hasMoved = true;

		}
		else if(this.rotControlBool == true) //Animate the mouseOver point
		{
			this.hasMoved = false;

			// 90 / 0.4 = 225 degrees per second, so each quarter turn takes 0.4 s.
			this.degRot = (90/(this.mouseOverRotPeriod/2)) * Time.deltaTime;
			this.totalRotate = this.totalRotate + this.degRot;
			if(this.rotateDir == 0)
			{
				this.transform.Rotate(this.degRot, 0, 0);
			}
			else if(this.rotateDir == 1)
			{
				this.transform.Rotate(-1 * this.degRot, 0, 0);
			}
			else if(this.rotateDir == 2)
			{
				this.transform.Rotate(0, this.degRot, 0);
			}
			else if(this.rotateDir == 3)
			{
				this.transform.Rotate(0, -1 * this.degRot, 0);
			}
			else if(this.rotateDir == 4)
			{
				this.transform.Rotate(0, 0, this.degRot);
			}
			else if(this.rotateDir == 5)
			{
				this.transform.Rotate(0, 0, -1 * this.degRot);
			}

			// After each 90 degrees, if the cursor has left, the spin stops and the rotation is
			// reset; otherwise another quarter turn begins.
			if(this.totalRotate > 90)
			{
				if(this.mouseStillOver == false)
				{
					this.rotControlBool = false;
					Quaternion rot = this.transform.rotation;
					rot.y = 0;
					rot.x = 0;
					rot.z = 0;
					this.transform.rotation = rot;
					this.bumpTime = 0;
				}
				this.totalRotate = 0;
				this.hasMoved = true;
			}
		} 
		else if(this.mouseOver == true && this.notBombed == true)
		{

			this.bumpTime += Time.deltaTime;
			//Make sure the process is only inited once per mouseover
			if(this.rotControlBool == false && this.mouseStillOver == false)
			{
				this.rotControlBool = true;
				this.mouseStillOver = true;
				this.rotateDir = UnityEngine.Random.Range(0,6);
			}
		}
		else if(this.hasMoved == true)
		{
			// This runs only once after any motion, because hasMoved is cleared here.
			float newY = this.defY;
			Vector3 pos = transform.position;
			pos.y = newY;
			transform.position = pos;

			Quaternion rot = this.transform.rotation;
			rot.y = 0;
			rot.x = 0;
			rot.z = 0;
			this.transform.rotation = rot;

			this.hasMoved = false;

			this.bumpTime = 0;
		}
		else if(this.contDeadVir == true)
		{
			// A sine with a 2 s period, counted from the kill time, moves the tile at up to 0.25
			// units per second.
			this.transY = Mathf.Sin((Time.timeSinceLevelLoad - this.timeSegKilled) * this.twoPi * 0.5f);
			float newY = transform.position.y + (Time.deltaTime * this.transY * 0.25f);
			Vector3 pos = transform.position;
			pos.y = newY;
			transform.position = pos;
		}

	}

	public virtual IEnumerator Detonate()
	{
		((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).notBombed = false;

		this.notBombed = false;

		if(this.hasVirus == false)
		{
			this.audio.clip = this.killData;
			this.audio.volume = 1;
			// Only clean tiles cost a charge, and checkLost runs after the charge is taken.
			this.control.chargeAmmo = this.control.chargeAmmo - 1;
			this.control.checkLost();
		}
		else
		{
			this.audio.clip = this.killVir;
			this.audio.volume = 0.7f;
		}

		this.audio.Play();            

		if(this.hasVirus == false)
		{
			// Clicks stay blocked for 1 s after clean data is hit.
			this.control.canClick = false;
			yield return new WaitForSeconds(1);
			this.control.canClick = true;
		}
		else
		{
			this.control.virusAliveCount();
		}

	}

	public virtual IEnumerator PulseInit()
	{

		((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).hasPulse = true;
		this.hasPulse = true;

		this.control.detectAmmo = this.control.detectAmmo - 1;

		int rows = this.control.rows;
		int cols = this.control.cols;

		// There is a 0.1 s pause before the neighbours are reached.
		yield return new WaitForSeconds(0.1f);

		// y is checked against cols and x against rows. n is y + 1, s is y - 1, e is x + 1 and w
		// is x - 1; neighbours outside the grid are skipped.
		if(y + 1 >= 0 && y + 1 < cols && x >= 0 && x < rows)
		{
			this.control.pulseApply(x, y + 1, "n");
		}

		if(y - 1 >= 0 && y - 1 < cols && x >= 0 && x < rows)
		{
			this.control.pulseApply(x, y - 1, "s");
		}

		if(y >= 0 && y < cols && x + 1 >= 0 && x + 1 < rows )
		{
			this.control.pulseApply(x + 1, y, "e");
		}

		if(y >= 0 && y < cols && x - 1 >= 0 && x - 1 < rows )
		{
			this.control.pulseApply(x - 1, y, "w");
		}

		((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).hasPulse = false;
		this.hasPulse = false;

	}

	public virtual IEnumerator pushPulse()
	{
		yield return new WaitForSeconds(this.pulseTime);

		// The pulse goes one step further in the direction stored on the LandSeg; at the grid edge
		// it stops.
		string direction = ((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).pulseDirection;
		int rows = this.control.rows;
		int cols = this.control.cols;

		if(direction == "n" && y + 1 >= 0 && y + 1 < cols && x >= 0 && x < rows)
		{
			control.pulseApply(x, y + 1, "n");
		}
		else if(direction == "s" && y - 1 >= 0 && y - 1 < cols && x >= 0 && x < rows)
		{
			control.pulseApply(x, y - 1, "s");
		}
		else if(direction == "e" && y >= 0 && y < cols && x + 1 >= 0 && x + 1 < rows )
		{
			control.pulseApply(x + 1, y, "e");
		}
		else if(direction == "w" && y >= 0 && y < cols && x - 1 >= 0 && x - 1 < rows )
		{
			control.pulseApply(x - 1, y, "w");
		}

		((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).pulseDirection = string.Empty;
		((LandSeg)((UnityScript.Lang.Array)this.control.landMap[x])[y]).hasPulse = false;

		this.hasPulse = false;
		// Clearing this lets Update start pushPulse again for the next pulse.
		this.initedPulsePushProcess = false;
	}

	public virtual void OnMouseEnter()
	{
		this.mouseOver = true;
		// The highlight sound plays only once the tile is nearly done fading in.
		if(this.control.canClick == true && Time.timeSinceLevelLoad > this.timeOn + 2)
		{
			this.audio.clip = this.highlighted;
			this.audio.volume = 0.7f;
			this.audio.Play();
		}
	}

	public virtual void OnMouseExit()
	{
		this.mouseOver = false;
		this.mouseStillOver = false;

		if(this.control.canClick == true)
		{
			this.timeLastSelected = Time.timeSinceLevelLoad;
		}

	}

	public virtual void OnMouseUp()
	{
		// Needs clicks allowed, at least one charge, and a tile not yet bombed.
		if(this.control.canClick == true && this.control.chargeAmmo > 0 && this.notBombed == true)
		{            
			StartCoroutine(this.Detonate());
		}
	}

	public LandData()
	{
		// Every tile starts unbombed.
		this.notBombed = true;
	}

}
