using System;
using UnityEngine;

[Serializable]
public class TitlePlacement : MonoBehaviour
{
	
	public int scrWidth;
	public int scrHeight;

	/**Update 
	* 
	* Replaces text depending on resolution, also at 
	* Main Level loading waits 0.4 sec before printing text.
	**/
	public virtual void Update ()
	{
		scrWidth = Screen.width;
		scrHeight = Screen.height;
		// Always 0, so the title is horizontally centred.
		var horPos = -0.5f * scrWidth + scrWidth * 0.5f;
		var pixel = guiText.pixelOffset;
		pixel.x = horPos;
		guiText.pixelOffset = pixel;
		// 80% up from the bottom edge; at 1080 high, -540 + 864 = 324.
		var botPos = -0.5f * scrHeight + scrHeight * 0.8f;
		var pixel2 = guiText.pixelOffset;
		pixel2.y = botPos;
		guiText.pixelOffset = pixel2;
		// Before 0.4 s after load the text keeps whatever it had in the scene.
		if(Time.timeSinceLevelLoad > 0.4f)
		{
			guiText.text = "Virus Defender -- Active File Recovery Agent";
		}
	}
	/**Main
	* Do not need but created by Unity
	*
	**/
	public virtual void Main ()
	{
	}
}
