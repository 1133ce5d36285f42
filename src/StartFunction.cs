using System;
using UnityEngine;

[Serializable]
public class StartFunction : MonoBehaviour
{
	
	public int scrWidth;
	public int scrHeight;

	private bool quitAsk = false;
	/**
	* Update
	*
	* re-places the text depending on the resolution, then allows person to 
	* start game or check the confirm/ quit dialog.
	**/
	public virtual void Update ()
	{
		
		scrWidth = Screen.width;
		scrHeight = Screen.height;
		
		// Centre minus half the width plus half the width is always 0, keeping the prompt
		// horizontally centred.
		var horPos = -0.5f * scrWidth + scrWidth * 0.5f;
		var pixel = guiText.pixelOffset;
		pixel.x = horPos;
		guiText.pixelOffset = pixel;
		
		// 10% up from the bottom edge.
		var botPos = -0.5f * scrHeight + scrHeight * 0.1f;
		var pixel2 = guiText.pixelOffset;
		pixel2.y = botPos;
		guiText.pixelOffset = pixel2;
				

		// The prompt and the "n" key stay inactive for the first 1.3 s after load.
		if(Time.timeSinceLevelLoad > 1.3f)
		{
			if(!quitAsk)
			{
				guiText.text = "Press \"n\" to start file recovery...";
			}else
			{
				guiText.text = "Press \"n\" to start file recovery,";

				guiText.text += " or to confirm quiting, press ESC again...";
			}
			if(Input.GetKeyUp("n"))
			{
				Application.LoadLevel("LvL1");
			}
		}
		// ESC is read even before the prompt appears; the first press only arms quitAsk, the
		// second quits. quitAsk is never reset.
		if(Input.GetKeyDown (KeyCode.Escape) ){
			if(!quitAsk)
			{
				quitAsk = true;
			}else
			{
					
				
				Application.Quit();
			}

	}
	}
	/**
	* Main
	*
	* Do not need but created by Unity
	**/
	public virtual void Main ()
	{
	}
}
