/*
 * Moves the camera smoothly after the object tagged "Focus", and lets mouse position and the
 * scroll wheel steer that object and the zoom. Each frame, setFocusPos may raycast from the mouse
 * into the scene and write target coordinates into the focus's focusControl component. Update then
 * eases the camera's x, y and z toward the focus and the zoom settings. Start must find the tagged
 * object before Update runs.
 */
using System;
using UnityEngine;

[Serializable]
public class camControl : MonoBehaviour
{
	public float distance = 45.0f;
	
	public float height = 5.0f;
	public float depth;
	public float heightDamping = 2.0f;
	private Transform target;
	
	private focusControl focus;
	
	private Vector2 mouseCord;
	
	public int scrheight;
	public int scrwidth;

	/**Start
	* 
	* finds target (focus)
	**/
	public virtual void Start ()
	{
		target = GameObject.FindGameObjectWithTag("Focus").transform;
		focus = (focusControl)GameObject.FindGameObjectWithTag("Focus").GetComponent("focusControl");
	}
	/**setFocusPos
	* 
	*  More than a place focus. Casts a ray at the mouse position to move the focus.
	**/
	public virtual void setFocusPos ()
	{
		
		scrheight = Screen.height;
		scrwidth = Screen.width;
		
		mouseCord = Input.mousePosition;
		
		// The raycast runs only while the pointer is in the outer band of the screen: the left or
		// right 15%, the bottom 15%, or the top 10%.
		if(mouseCord.x < scrwidth*0.15f || mouseCord.x > scrwidth*0.85f || mouseCord.y < scrheight*0.15f || 
					mouseCord.y > scrheight*0.90f)
		{
		
		Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit))
		{
			// The interpolation factor is Time.deltaTime, so each frame moves the target only a
			// fraction of the gap to the hit point. At 0.016 s per frame, that is 1.6%.
			focus.wantedX = Mathf.Lerp(focus.currX,hit.point.x,Time.deltaTime);
			focus.wantedY = Mathf.Lerp(focus.currY,hit.point.y,Time.deltaTime);
			focus.wantedZ = Mathf.Lerp(focus.currZ,hit.point.z,Time.deltaTime);
			}
		}
	}
	/** Update
	* 
	*  Follows the focus , using setFocusPos()
	*  and changes zoom of camera via. scroll wheel.
	**/
	public virtual void Update ()
	{
		setFocusPos();
		
		
		
		var wantedHeight = target.position.y + height;
		var wantedX = target.position.x;
		
		var xPos = transform.position.x;
		var camHeight = transform.position.y;
		
		// The easing rate is heightDamping times deltaTime, which is 0.032 per frame at the
		// default damping and 60 fps.
		camHeight = Mathf.Lerp(camHeight,wantedHeight,heightDamping * Time.deltaTime);
		xPos  = Mathf.Lerp(xPos,wantedX,heightDamping * Time.deltaTime);
		
		var pos = transform.position;
		pos.y = camHeight;
		transform.position = pos;
		
		pos = transform.position;
		pos.x = xPos;
		transform.position = pos;
		
		pos = transform.position;
		pos.z = Mathf.Lerp(transform.position.z,depth,heightDamping * Time.deltaTime);
		transform.position = pos;

		if(Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			// Scrolling lowers the height and raises the depth by the same amount. For example,
			// +0.1 turns height 5 and depth -6 into 4.9 and -5.9.
			height -= Input.GetAxis("Mouse ScrollWheel");
			depth+= Input.GetAxis("Mouse ScrollWheel");
			
			// Depth is kept between -8 and -4. While depth is still zero, the first scroll snaps
			// it to -4.
			if(depth > -4)
			{	depth = -4;}
			else if(depth < -8)
			{	depth = -8;}	//zoom out bounds
			
			if(height < 4.7f)
			{	height = 4.7f;}
			else if(height > 9.5f)
			{	height = 9.5f;}
			
			Debug.Log(Time.timeSinceLevelLoad+ " " +Input.GetAxis("Mouse ScrollWheel"));
			
		}
	}
	/**Main
	*  Do not need, created by Unity
	**/
	public virtual void Main ()
	{
	}
}
