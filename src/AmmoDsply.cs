/*
 * Shows remaining ammunition as on-screen GUIText and keeps the text placed and sized for the
 * current screen. Update waits until the GameData object reports canClick, then records the
 * starting detect and charge ammo as maxima. From the next frame on, it calls doAmmoFrac to read
 * the current values and builds a two-line string. The numbers in that string are colored by the
 * colorizePercentage helpers against those maxima. Awake finds GameData by tag, and its properties
 * are then read by name at run time, so Awake has to run before Update.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class AmmoDsply : MonoBehaviour
{
    public float detectAmmo;
    public float chargeAmmo;
    public float detectAmmoInit;
    public float chargeAmmoInit;
    public float percDetectAmmo;
    public float percChargeAmmo;
    public int chargesLeft;
    public int detectsLeft;
    public int scrWidth;
    public int scrHeight;
    public GameObject gameData;
    private bool gameStarted;
    public AmmoDsply() {}
    public virtual void doAmmoFrac()
    {
        // Reads live values from the GameData component by property name. chargesLeft is the
        // amount used since the maxima were recorded: an initial 10 and a current 7 give
        // chargesLeft 3 and percChargeAmmo 30.
        detectAmmo = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "detectAmmo"));
        chargeAmmo = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "chargeAmmo"));
        chargesLeft = (int)(chargeAmmoInit - chargeAmmo);
        percChargeAmmo = 100 - ((chargeAmmo / chargeAmmoInit) * 100);
    }
    public virtual void Awake()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData");
    }
    public virtual string colorizePercentage(float curr, float max)
    {
        // Picks a band from the ratio curr/max: below 0.25 is red, up to 0.5 is orange, below 0.75
        // is yellow, and anything higher is uncolored. The "#0." format prints curr as a whole
        // number, so 3 of 10 gives a ratio of 0.3 and an orange "3".
        float perc = curr / max;
        string percRet = null;
        if (!(perc >= 0.25f))
        {
            percRet = "<color=Red>" + curr.ToString("#0.") + "</color>";
        }
        else
        {
            if (perc <= 0.5f)
            {
                percRet = "<color=Orange>" + curr.ToString("#0.") + "</color>";
            }
            else
            {
                if (perc < 0.75f)
                {
                    percRet = "<color=Yellow>" + curr.ToString("#0.") + "</color>";
                }
                else
                {
                    percRet = curr.ToString("#0.");
                }
            }
        }
        return percRet;
    }
    public virtual string colorizePercentageInvert(float curr, float max)
    {
        float perc = curr / max;
        // Flipping the ratio makes high values the alarming ones: 8 of 10 becomes 0.2 and so a red
        // "8".
        perc = 1 - perc;
        string percRet = null;
        if (!(perc >= 0.25f))
        {
            percRet = "<color=Red>" + curr.ToString("#0.") + "</color>";
        }
        else
        {
            if (perc <= 0.5f)
            {
                percRet = "<color=Orange>" + curr.ToString("#0.") + "</color>";
            }
            else
            {
                if (perc < 0.75f)
                {
                    percRet = "<color=Yellow>" + curr.ToString("#0.") + "</color>";
                }
                else
                {
                    percRet = curr.ToString("#0.");
                }
            }
        }
        return percRet;
    }
    public virtual void Update()
    {
        // On the first frame that canClick is true, the code only records the maxima. The text is
        // first written on the next frame, once those maxima exist.
        if (!gameStarted && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "canClick")))
        {
            gameStarted = true;
            detectAmmoInit = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "detectAmmo"));
            chargeAmmoInit = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameData.GetComponent("GameData"), "chargeAmmo"));
        }
        else
        {
            if (gameStarted)
            {
                doAmmoFrac();
                guiText.text = "Max Data Corruption: " + colorizePercentageInvert(chargesLeft, chargeAmmoInit) + "/" + chargeAmmoInit.ToString("0.#") + "\n Scans Remaining: " + colorizePercentage(detectAmmo, detectAmmoInit) + "/" + detectAmmoInit.ToString("0.#");
            }
        }
        scrWidth = Screen.width;
        scrHeight = Screen.height;
        // The x offset is -0.45 times the width, so 1920 gives -960 + 96 = -864, which is 5% in
        // from the left edge relative to a centred position. pixelOffset is a struct, so it is
        // copied, changed and then assigned back.
        float posX = -0.5f * scrWidth + (scrWidth * 0.05f);
        Vector2 v2 = guiText.pixelOffset;
        v2.x = posX;
        guiText.pixelOffset = v2;
        // The y offset is 0.35 times the height, so a height of 1080 gives 378.
        float posY = -0.5f * scrHeight + (scrHeight * 0.85f);
        v2 = guiText.pixelOffset;
        v2.y = posY;
        guiText.pixelOffset = v2;
        // Font size steps up with resolution: 26 at 1280 wide or less or under 500 high, 30 below
        // 1600 wide or 900 high, and 34 otherwise.
        if (Screen.width <= 1280 || Screen.height < 500)
        {
            guiText.fontSize = 26;
        }
        else
        {
            if (Screen.width < 1600 || Screen.height < 900)
            {
                guiText.fontSize = 30;
            }
            else
            {
                guiText.fontSize = 34;
            }
        }
    }
    public virtual void Main()
    {
        scrWidth = Screen.width;
        scrHeight = Screen.height;
    }
}
