/*
 * Colors the object's material by mouse state: red while the button is held, then white or black,
 * swapping on each release.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class ColorMouse : MonoBehaviour
{
    public bool isClicked;
    public bool colorChangeState;
    public ColorMouse() {}
    public virtual void OnMouseDown()
    {
        isClicked = true;
    }
    public virtual void OnMouseUp()
    {
        isClicked = false;
        // Each release toggles the state, which starts false, so the first release turns the
        // object white.
        if (colorChangeState)
        {
            colorChangeState = false;
        }
        else
        {
            colorChangeState = true;
        }
    }
    public virtual void Start() {}
    public virtual void Update()
    {
        // The pressed state takes priority over the toggled color.
        if (isClicked)
        {
            renderer.material.color = Color.red;
        }
        else
        {
            if (colorChangeState)
            {
                renderer.material.color = Color.white;
            }
            else
            {
                renderer.material.color = Color.black;
            }
        }
    }
    public virtual void Main() {}
}
