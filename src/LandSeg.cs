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
    public string palseDirection;
    /// <summary>
    /// Segments start unbombed, with no pulse direction.
    /// </summary>
    public LandSeg()
    {
        notBombed = true;
        palseDirection = string.Empty;
    }
}
