/*
 * Models a virus as a straight line of cells in GameData's landMap. The constructor marks each
 * cell as infected and records its coordinates. checkIsAlive later counts how many of those cells
 * are bombed. Once all of them are, it marks the virus destroyed, plays a kill sound through the
 * LvLData object and flags every cell as holding a dead virus.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Virus
{
    public bool isDestroyed;
    public int segmentsDestroyed;
    public ArrayList landOccupy;
    public UnityScript.Lang.Array tempSeg;
    public int size;
    public Virus(int startX, int startY, int length, string direction)
    {
        size = length;
        int _x = startX;
        int _y = startY;
        landOccupy = new ArrayList();
        GameObject gamedata = GameObject.FindGameObjectWithTag("GameData");
        // The step offsets come from GameData for the given direction string. With offsets of 1
        // and 0, a length-3 virus starting at (2,5) covers (2,5), (3,5) and (4,5).
        int xPlus = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(gamedata.GetComponent("GameData"), "VirusDirectionX", new object[]{direction}, typeof(MonoBehaviour)));
        int yPlus = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(gamedata.GetComponent("GameData"), "VirusDirectionY", new object[]{direction}, typeof(MonoBehaviour)));
        for (int i = 0; i < length; i++)
        {
            RuntimeServices.SetProperty(RuntimeServices.GetSlice(RuntimeServices.GetSlice(gamedata.GetComponent("GameData"), "landMap", new object[]{_x}), string.Empty, new object[]{_y}), "hasVirus", true);
            tempSeg = new UnityScript.Lang.Array();
            // Each entry in landOccupy is a two-element array of x then y, which checkIsAlive
            // reads back by index 0 and 1.
            tempSeg.Add(_x);
            tempSeg.Add(_y);
            landOccupy.Add(tempSeg);
            _x += xPlus;
            _y += yPlus;
        }
    }
    public virtual void checkIsAlive()
    {
        // The count is rebuilt on every call. A destroyed virus returns at once, so the kill sound
        // and the cell marking happen only once.
        segmentsDestroyed = 0;
        if (isDestroyed)
        {
            return;
        }
        GameObject gamedata = GameObject.FindGameObjectWithTag("GameData");
        int i = 0;
        for (; i < landOccupy.Count; i++)
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(RuntimeServices.GetSlice(gamedata.GetComponent("GameData"), "landMap", new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{0})}), string.Empty, new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{1})}), "notBombed"), false))
            {
                segmentsDestroyed++;
            }
            // The constructor sets size to the number of recorded cells, so this fires only when
            // every cell is bombed.
            if (segmentsDestroyed == size)
            {
                isDestroyed = true;
                GameObject.FindGameObjectWithTag("LvLData").SendMessage("killSegSound", true);
            }
        }
        if (isDestroyed)
        {
            i = 0;
            for (; i < landOccupy.Count; i++)
            {
                RuntimeServices.SetProperty(RuntimeServices.GetSlice(RuntimeServices.GetSlice(gamedata.GetComponent("GameData"), "landMap", new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{0})}), string.Empty, new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{1})}), "contDeadVir", true);
                object landSeg = RuntimeServices.GetSlice(RuntimeServices.GetSlice(gamedata.GetComponent("GameData"), "landMap", new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{0})}), string.Empty, new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{1})});
                object segData = UnityRuntimeServices.GetProperty(landSeg, "dat");
                UnityRuntimeServices.Invoke(segData, "setDeadVir", new object[]{true}, typeof(MonoBehaviour));
                // Writes the changed dat and cell back into landMap, so the change is kept if
                // either one is a value type held as a copy.
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(landSeg, "dat", segData), new UnityRuntimeServices.SliceValueTypeChange(RuntimeServices.GetSlice(gamedata.GetComponent("GameData"), "landMap", new object[]{RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{0})}), RuntimeServices.GetSlice(landOccupy[i], string.Empty, new object[]{1}), landSeg)});
            }
        }
    }
}
