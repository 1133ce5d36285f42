using System;
using UnityEngine;

[Serializable]
public class focusControl : MonoBehaviour
{
	public float sizeMulti= 1.5f;
	public int x;
	public int y;
	
	public Vector3 wantedPoint;
	public float currY;
	public float currX;
	public float currZ;
	
	public float wantedY;
	public float wantedX;
	public float wantedZ;
	
	public float damp = 50;
	
	float dampY;
	float dampX;
	float dampZ;
	
	/**Start 
	* Makes focus invisible, created by game Unity
	**/
	public virtual void Start ()
	{
		renderer.enabled = false;
	}
	/**RSF
	* Resize focus Box to cover the entire map
	**/
	public virtual void RSF ()
	{
		// x and y look like board size; x × 1.5 / 2 centres the focus on a board of x cells spaced
		// 1.5 apart.
		var posX = x * sizeMulti/2;
		var pos = transform.position;
		pos.x = posX;
		transform.position = pos;
		var posH = y* 0.2f ;
		pos = transform.position;
		pos.y = posH ;
		transform.position = pos;
		var posZ = y * sizeMulti/2;
		pos = transform.position;
		pos.z = posZ;
		transform.position = pos;
		
		// Current and wanted values start at the new position so the focus does not jump.
		currZ =transform.position.z;
		currY = transform.position.y;
		currX = transform.position.x;
		wantedPoint = transform.position;
		wantedX = currX;
		wantedY = currY;
		wantedZ = currZ;
		
		// Damping only takes effect once RSF runs; before that it is 0 and Update leaves the focus
		// still.
		dampY = damp;
		dampX = damp;
		dampZ = damp;
		
	}
	/**Update
	*  Moves around, in relation to the mouse position on the screen, while within bounds of playable board 
	**/
	public virtual void Update ()
	{
		// With damp 50 at 60 fps the factor is about 0.83, so the focus almost snaps to its
		// target; above 1 Lerp clamps and it snaps fully.
		currX = Mathf.Lerp(currX,wantedX,dampX * Time.deltaTime);
		currY = Mathf.Lerp(currY,wantedY,dampY * Time.deltaTime);
		currZ = Mathf.Lerp(currZ,wantedZ,dampZ * Time.deltaTime);
		
		var pos = transform.position;
		pos.x = currX;
		transform.position = pos;
		pos = transform.position;
		pos.y = currY;
		transform.position = pos;
		pos = transform.position;
		pos.z = currZ;
		transform.position = pos;
		
	}
	/** Main
	* Do not need but created by Unity
	**/
	public virtual void Main ()
	{
	}
}
