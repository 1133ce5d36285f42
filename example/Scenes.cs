// The scenes LvL0 to LvL9, built in code with the objects, tags and inspector fields that the
// scripts look up. Clips and art are blank placeholders with names.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["LvL0"] = Title;
		for (int n = 1; n <= 9; n++)
		{
			int level = n;
			Engine.scenes["LvL" + n] = () => Level(level);
		}
	}

	/**Title
	* The title, the instructions with their start-up sound, the prompt, and a ColorMouse cube.
	**/
	static void Title()
	{
		Text("Title", "Untagged").AddComponent<TitlePlacement>();
		GameObject instructions = Text("Instructions", "Untagged");
		instructions.AddComponent<AudioSource>();
		instructions.AddComponent<InstructionPlacement>().startUp = new AudioClip("startUp");
		Text("Prompt", "Untagged").AddComponent<StartFunction>();
		GameObject cube = new GameObject("Cube");
		cube.AddComponent<Renderer>();
		cube.AddComponent<BoxCollider>();
		cube.AddComponent<ColorMouse>();
	}

	/**Level
	* The game's data with its tile prefab, the focus, the camera looking down on the board, the
	* level control and the four displays.
	**/
	static void Level(int n)
	{
		GameObject land = Engine.Prefab("Land");
		LandData tile = land.AddComponent<LandData>();
		tile.sizeMulti = 1.5f;
		tile.pingVir = new AudioClip("pingVir");
		tile.killVir = new AudioClip("killVir");
		tile.killData = new AudioClip("killData");
		tile.highlighted = new AudioClip("highlighted");
		land.AddComponent<Renderer>();
		land.AddComponent<AudioSource>();
		land.AddComponent<BoxCollider>();

		GameData game = Tagged("GameData", "GameData").AddComponent<GameData>();
		game.GameLvL = n;
		game.landPrefab = land;

		GameObject focus = Tagged("Focus", "Focus");
		focus.AddComponent<focusControl>();
		focus.AddComponent<Renderer>();

		GameObject eye = Tagged("Main Camera", "MainCamera");
		eye.transform.rotation = Quaternion.Euler(35, 0, 0);
		eye.AddComponent<Camera>();
		eye.AddComponent<camControl>();

		GameObject control = Text("LvLData", "LvLData");
		control.AddComponent<AudioSource>();
		LvlControl lvl = control.AddComponent<LvlControl>();
		lvl.startUp = new AudioClip[] { new AudioClip("startUp1"), new AudioClip("startUp2") };
		lvl.lost = new AudioClip[] { new AudioClip("lost1"), new AudioClip("lost2") };
		lvl.segKill = new AudioClip("segKill");

		Text("AmmoData", "AmmoData").AddComponent<AmmoDsply>();
		Text("Clock", "Untagged").AddComponent<ClockDsply>();
		Text("Viruses", "Untagged").AddComponent<VirusDsply>();
		Text("GameEnd", "Untagged").AddComponent<GameEndInfoDsply>();
	}

	static GameObject Tagged(string name, string tag)
	{
		GameObject thing = new GameObject(name);
		thing.tag = tag;
		return thing;
	}

	static GameObject Text(string name, string tag)
	{
		GameObject thing = Tagged(name, tag);
		thing.AddComponent<GUIText>();
		return thing;
	}
}
