/*
 * Shows the level countdown as m:ss in GUIText centred horizontally near the top. Each frame,
 * Update re-reads gameCountDown from the tagged GameData object. While neither hasWon nor hasLost
 * is set, it calls ShowTime, which subtracts the time since level load. Once that remaining time
 * reaches zero, ShowTime asks GameData to run checkLost.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class ClockDsply : MonoBehaviour
{
    public float startTime;
    public int scrWidth;
    public int scrHeight;
    public GameObject gameData;
    public ClockDsply() {}
    public virtual void Awake()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData");
        startTime = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "gameCountDown"));
    }
    public virtual void Start() {}
    public virtual void ShowTime()
    {
        int minutes = 0;
        int seconds = 0;
        string timeString = null;
        if ((startTime - Time.timeSinceLevelLoad) > 0)
        {
            // Truncates the remaining seconds to an integer before the integer division, so 95.7
            // left gives 95, which is 1 minute and 35 seconds.
            minutes = (int)(startTime - Time.timeSinceLevelLoad) / 60;
            seconds = (int)(startTime - Time.timeSinceLevelLoad) % 60;
        }
        else
        {
            minutes = 0;
            seconds = 0;
            UnityRuntimeServices.Invoke(gameData.GetComponent("GameData"), "checkLost", new object[0], typeof(MonoBehaviour));
        }
        minutes = (int)(startTime - Time.timeSinceLevelLoad) / 60;
        seconds = (int)(startTime - Time.timeSinceLevelLoad) % 60;
        // In the last minute, even seconds are colored and odd ones are plain, so the clock
        // blinks: red below 20 seconds and yellow from 20 to 40.
        if (minutes == 0 && seconds < 20 && seconds % 2 == 0)
        {
            timeString = "<color=red>" + minutes.ToString("D1") + ":" + seconds.ToString("D2") + "</color>";
        }
        else
        {
            if (minutes == 0 && seconds < 41 && seconds % 2 == 0)
            {
                timeString = "<color=yellow>" + minutes.ToString("D1") + ":" + seconds.ToString("D2") + "</color>";
            }
            else
            {
                timeString = minutes.ToString("D1") + ":" + seconds.ToString("D2");
            }
        }
        guiText.text = timeString;
    }
    public virtual void Update()
    {
        startTime = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "gameCountDown"));
        // Once the game is won or lost, ShowTime stops being called and the last text stays on
        // screen.
        if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "hasWon")) && !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "hasLost")))
        {
            ShowTime();
        }
        scrWidth = Screen.width;
        scrHeight = Screen.height;
        // An x offset of zero centres the text horizontally, and y is 0.35 times the height, so
        // 1080 gives 378.
        float posX = -0.5f * scrWidth + (scrWidth * 0.5f);
        Vector2 v2 = guiText.pixelOffset;
        v2.x = posX;
        guiText.pixelOffset = v2;
        float posY = -0.5f * scrHeight + (scrHeight * 0.85f);
        v2 = guiText.pixelOffset;
        v2.y = posY;
        guiText.pixelOffset = v2;
        if (Screen.width <= 1280 || Screen.height < 500)
        {
            guiText.fontSize = 22;
        }
        else
        {
            if (Screen.width < 1600 || Screen.height < 900)
            {
                guiText.fontSize = 26;
            }
            else
            {
                guiText.fontSize = 30;
            }
        }
    }
    public virtual void Main() {}
}
