/*
 * Shows a timed instruction screen with a start-up sound and keeps the text anchored as the window
 * resolution changes. Awake plays the clip and starts the setTXT coroutine, which builds the text
 * in steps. Every frame, Update positions the text and picks a font size. The scrWidth and
 * scrHeight fields are shared between Main and Update: Update places the text using the size
 * stored on the previous frame, then records the current size.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class InstructionPlacement : MonoBehaviour
{
	
	public int scrWidth;
	public int scrHeight;
	public AudioClip startUp;
	
	/**Awake 
	*  Sets audio sources, and at initiation runs coroutine for instructions.
	*
	**/
	public virtual void Awake()
	{
		// The clip is assigned and played before the coroutine starts, so the sound begins while
		// the text is still empty.
		audio.clip = startUp;
		audio.volume = 1;
		audio.Play();
		StartCoroutine(setTXT());
		
	}
	/**Loads instruction lines one by one, letting the person read. 
	*
	**/
	public virtual IEnumerator setTXT()
	{
		// There is an initial 0.15 s pause, then 0.06 s between lines. The first line replaces any
		// existing text with "=", and each later line is appended with "+=".
		var wait = 0.06f;
		yield return new WaitForSeconds(0.15f);
		guiText.text = "Viruses are hacking the pentagon's files, <color=green>these are crucial documents</color> that <b>have to be saved</b>.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\nIt is your job to <color=yellow>delete scentors</color> (<i>left click</i>) <color=red>infected by the viruses</color> before an external trojan activates the them.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\nBut be careful, it is <b>easy to accedently delete</b> to many good scentors and make the file irrecovable.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n       |<color=orange>--></color> If so, you will immediatly be locked out as the infected file will be of no more use.\n";
		
			
		yield return new WaitForSeconds(wait);
		guiText.text += "\nTo help you with this task, you may '<color=yellow>scan</color>' (<i>right click</i>) the files to <color=cyan>breifly highlight non-effecnt</color>, and <color=magenta>infected scentors</color>.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\nHowever, <b>your scan quota is limited</b> -- if the trojan recognizes that the infected file is being scanned, it will activate.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\nBecause of this potential threat, you will not be able 'ping' excessivly, the system will lock this function out if over used.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n       |<color=orange>--></color> It will be hard or impossible to continue at this point.\n";
		
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\nThis tojan is <b>likewise quick to spread</b>, if you don't quickly clean these files, the trojan wil attempt to spread to other parts of the file system.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n       |<color=orange>--></color> If so, you will immediatly be locked out by the system: to save the remaining files.\n";
		
		
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n <color=orange>TIP1</color>: Scroll up or down to get a better view of the data blocks.";
		
		yield return new WaitForSeconds(wait);
		guiText.text += "\n <color=orange>TIP2</color>: The ESC Key = Quit";
	}
	/**
	* Re-places text depending the resolution of the screen.
	*
	**/
	public virtual void Update ()
	{
		// The offset works out to -0.4 of the stored width, so a 1920-wide screen gives -768
		// pixels.
		var horPos = -0.5f * scrWidth+ scrWidth * 0.10f;
		var pixel = guiText.pixelOffset;
		pixel.x = horPos;
		guiText.pixelOffset = pixel;
		
		// The offset works out to -0.03 of the stored height, so a 1080-high screen gives about
		// -32.4 pixels.
		var botPos = -0.5f * scrHeight + scrHeight * 0.47f;
		var pixel2 = guiText.pixelOffset;
		pixel2.y = botPos;
		guiText.pixelOffset = pixel2;
		
		// At 1366x768 the first test fails and the second matches because 768 < 900, giving size
		// 26. At 1920x1080 both tests fail, giving size 30.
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
		// These values are stored after positioning, so a resize shows up in the text's position
		// one frame late.
		scrWidth = Screen.width;
		scrHeight = Screen.height;
	}
	/**Main
	* Stores the initial screen resolution.
	**/
	public virtual void Main ()
	{
		scrWidth = Screen.width;
		scrHeight = Screen.height;
	}
}
