/*
 * Holds the state of one map cell, and new cells start unbombed with no pulse direction.
 */
using System;
using UnityScript.Lang;
[Serializable]
public class LandSeg
{
    public LandData dat;
    public bool hasVirus;
    public bool notBombed;
    public bool hasPulse;
    public bool contDeadVir;
    public string pulseDirection;
    public LandSeg()
    {
        notBombed = true;
        pulseDirection = string.Empty;
    }
}
