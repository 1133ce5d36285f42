// The start: does the engine's part for the scripts in src/. It loads LvL0, runs frames at the
// stand-in's fixed step, feeds the commands typed on standard input as a player's input, and
// prints what the screen and speakers would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	static Dictionary<GUIText, string> shown = new Dictionary<GUIText, string>();
	static string letters = "BCGMRYXW";
	static Color[] colours = { Color.blue, Color.cyan, Color.green, Color.magenta, Color.red, Color.yellow, Color.gray, Color.white };

	public static void Main()
	{
		Console.Write(Start("LvL0"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(Run(line));
		}
	}

	public static string Start(string level)
	{
		Scenes.Register();
		Engine.quit = false;
		Engine.Load(level);
		return Report();
	}

	/**Run
	* One command: wait S, key K, hold K, release K, click X Y, click NAME, hover X Y, scan X Y,
	* mouse PX PY, scroll D or board. Returns what it shows.
	**/
	public static string Run(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.Length == 0 ? string.Empty : word[0])
		{
			case "wait":
				Frames((int)Math.Round(Number(word[1]) / Engine.step));
				break;
			case "key":
				Input.Press(word[1]);
				Frames(1);
				Input.Release(word[1]);
				Frames(1);
				break;
			case "hold":
				Input.Press(word[1]);
				Frames(1);
				break;
			case "release":
				Input.Release(word[1]);
				Frames(1);
				break;
			case "hover":
				Point(word);
				Frames(1);
				break;
			case "click":
				Button(word, 0);
				break;
			case "scan":
				Button(word, 1);
				break;
			case "mouse":
				Input.pointed = null;
				Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0);
				Frames(1);
				break;
			case "scroll":
				Input.Scroll(Number(word[1]));
				Frames(1);
				break;
			case "board":
				return Board() + Report();
			default:
				return "unknown command: " + line + "\n";
		}
		return Report();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Puts the pointer over the tile of cell X, Y, or over the object of that name.
	/// </summary>
	static void Point(string[] word)
	{
		Input.pointed = word.Length == 2 ? GameObject.Find(word[1]) : Tile(int.Parse(word[1]), int.Parse(word[2])).gameObject;
	}

	/// <summary>
	/// A mouse button goes down over the pointed object for one frame, then up.
	/// </summary>
	static void Button(string[] word, int button)
	{
		Point(word);
		Frames(1);
		Input.PressMouse(button);
		Frames(1);
		Input.ReleaseMouse(button);
		Frames(1);
	}

	static LandData Tile(int x, int y)
	{
		GameData game = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		return ((LandSeg)((UnityScript.Lang.Array)game.landMap[x])[y]).dat;
	}

	/**Board
	* The tiles, a letter each by colour, '.' when hidden and '~' for a blend; north up, x across.
	* Then the camera's position.
	**/
	static string Board()
	{
		GameObject data = GameObject.FindGameObjectWithTag("GameData");
		if (data == null)
		{
			return "no board here\n";
		}
		GameData game = data.GetComponent<GameData>();
		StringBuilder text = new StringBuilder();
		for (int y = game.cols - 1; y >= 0; y--)
		{
			for (int x = 0; x < game.rows; x++)
			{
				Renderer look = Tile(x, y).renderer;
				int named = Array.IndexOf(colours, look.material.color);
				text.Append(!look.enabled ? '.' : named < 0 ? '~' : letters[named]);
			}
			text.Append('\n');
		}
		Vector3 eye = Camera.mainCamera.transform.position;
		return text.Append(string.Format(CultureInfo.InvariantCulture, "camera {0:0.00} {1:0.00} {2:0.00}\n", eye.x, eye.y, eye.z)).ToString();
	}

	/**Report
	* The sounds, level loads and quit since the last report, then each screen text that changed.
	**/
	static string Report()
	{
		StringBuilder text = new StringBuilder();
		foreach (string happened in Engine.log)
		{
			text.Append(happened).Append('\n');
		}
		Engine.log.Clear();
		foreach (GUIText label in Object.FindObjectsOfType<GUIText>())
		{
			string last;
			if (shown.TryGetValue(label, out last) ? last != label.text : label.text != string.Empty)
			{
				shown[label] = label.text;
				text.Append(label.gameObject.name).Append(": ").Append(label.text).Append('\n');
			}
		}
		return text.ToString();
	}
}
