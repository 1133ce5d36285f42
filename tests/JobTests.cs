/*
 * Drives the game scripts end to end through Program.Start and Program.Run, as typed commands
 * would, and checks the reports those calls return, the board letters, and fields read straight
 * off the scene's objects. Helpers read the landMap grid and each virus's occupied cells from the
 * object tagged GameData. They turn grid positions into the "X Y" strings that the click, scan and
 * hover commands take. Engine, Input and Program keep their state in statics, so the tests run one
 * at a time, and each test begins by loading its own scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job started as the program starts it: the example's scene, the stand-in's frames, and a
/// player's commands.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Each test starts with the pointer at the screen's centre, as the program does, whatever the
	/// test before it left.
	/// </summary>
	public JobTests()
	{
		Input.mousePosition = new Vector3(640, 360, 0);
	}

	internal static GameData Game
	{
		// Looked up on each use: a level load clears the scene and builds a new GameData, so a
		// reference kept across "key r" or "key n" would point at the old one.
		get { return GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>(); }
	}

	internal static LandSeg Seg(int x, int y)
	{
		// landMap holds one Array per x, and each of those holds the LandSeg of every y.
		return (LandSeg)((Array)Game.landMap[x])[y];
	}

	internal static int[] At(string cell)
	{
		// "3 7" gives {3, 7}; the cell must be two numbers split by single spaces.
		return cell.Split(' ').Select(int.Parse).ToArray();
	}

	internal static LandSeg Seg(string cell)
	{
		return Seg(At(cell)[0], At(cell)[1]);
	}

	/// <summary>
	/// Clicks each cell in turn and returns all that the clicks show.
	/// </summary>
	internal static string Click(IEnumerable<string> cells)
	{
		// Each click is three frames (pointer, press, release), so clicking N cells advances 0.06
		// N seconds at the usual step.
		return string.Concat(cells.Select(cell => Program.Run("click " + cell)));
	}

	internal static IEnumerable<string> AllVirusCells()
	{
		return Game.VirusMap.Cast<Virus>().SelectMany(Cells);
	}

	internal static IEnumerable<string> Cells(Virus virus)
	{
		// Each occupied cell is an Array of x then y, joined here into the "X Y" form.
		return virus.landOccupy.Cast<Array>().Select(cell => cell[0] + " " + cell[1]);
	}

	internal static IEnumerable<string> CleanCells()
	{
		GameData game = Game;
		// x is the outer loop and y the inner, so First is the clean cell with the lowest x, then
		// the lowest y; hasVirus is read lazily as the sequence is walked.
		for (int x = 0; x < game.rows; x++)
			for (int y = 0; y < game.cols; y++)
				if (!Seg(x, y).hasVirus)
					yield return x + " " + y;
	}

	/// <summary>
	/// The letter that the board shows for cell "X Y".
	/// </summary>
	static char Letter(string cell)
	{
		// Running "board" also takes the pending report, so sounds and changed texts from before
		// this call no longer show in a later command's output. Rows are printed from y = cols - 1
		// down, so with 10 columns cell "2 0" is row 9, character 2.
		string[] board = Program.Run("board").Split('\n');
		int[] at = At(cell);
		return board[Game.cols - 1 - at[1]][at[0]];
	}

	internal static string Level(string name)
	{
		// 4.5 seconds is 225 frames at step 0.02, all run before the test acts.
		return Program.Start(name) + Program.Run("wait 4.5");
	}

	[Fact]
	public void TitleShowsItsTextsThenNStartsAndEscapeTwiceQuits()
	{
		// Start runs no frame, so this sound comes from the wake step of Load.
		Assert.Contains("sound startUp", Program.Start("LvL0"));
		string shown = Program.Run("wait 0.2");
		Assert.Contains("Instructions: Viruses are hacking", shown);
		// Each new GUIText has no entry in Program's shown map, so a name absent from the report
		// still has empty text.
		Assert.DoesNotContain("TIP2", shown);
		Assert.DoesNotContain("Title:", shown);
		shown = Program.Run("wait 1.2");
		Assert.Contains("Title: Virus Defender -- Active File Recovery Agent", shown);
		Assert.Contains("TIP2", shown);
		Assert.Contains("Prompt: Press \"n\" to start file recovery...", shown);
		// The first escape only changes the prompt. The second logs "quit" and sets Engine.quit,
		// which stops further frames until Program.Start clears it below.
		Assert.Contains("Prompt: Press \"n\" to start file recovery, or to confirm quiting, press ESC again...", Program.Run("key escape"));
		Assert.Contains("quit", Program.Run("key escape"));

		Program.Start("LvL0");
		Program.Run("wait 1.5");
		// A load asked for during a frame happens at that frame's end, so "loaded LvL1" is in the
		// same report.
		Assert.Contains("loaded LvL1", Program.Run("key n"));
	}

	[Fact]
	public void LevelLaysOutItsGridAndVirusesAndFadesTheTilesIn()
	{
		Assert.Matches("sound startUp[12]", Program.Start("LvL1"));
		GameData game = Game;
		// The Land prefab is outside the scene, so only its 100 copies are found, one per cell of
		// the 10 by 10 grid.
		Assert.Equal(100, Object.FindObjectsOfType<LandData>().Length);
		Assert.Equal(12, game.totalViruses);
		for (int x = 0; x < game.rows; x++)
		{
			for (int y = 0; y < game.cols; y++)
			{
				// Each grid entry's tile must carry its own position and virus flag.
				Assert.Equal((x, y, Seg(x, y).hasVirus), (Seg(x, y).dat.x, Seg(x, y).dat.y, Seg(x, y).dat.hasVirus));
			}
		}
		Program.Run("wait 0.2");
		Vector3 focus = GameObject.FindGameObjectWithTag("Focus").transform.position;
		Assert.Equal((7.5f, 2f, 7.5f), (focus.x, focus.y, focus.z));
		// Tiles start hidden ('.'), show blends ('~') by 1.7 s and are all blue ('B') by 4.7 s.
		Assert.Matches("^[.\n]+camera", Program.Run("board"));
		Program.Run("wait 1.5");
		Assert.Contains("~", Program.Run("board"));
		Program.Run("wait 3");
		Assert.Matches("^[B\n]+camera", Program.Run("board"));
	}

	[Fact]
	public void DeletingCostsAChargeOnCleanTilesAndKillsAVirusCellByCell()
	{
		Level("LvL1");
		string clean = CleanCells().First();
		Assert.Contains("sound killData", Program.Run("click " + clean));
		// One of the five charges is spent, clicks are blocked, and the tile turns gray ('X'); a
		// later click on the same deleted cell plays no killData.
		Assert.Equal((4, false, 'X'), (Game.chargeAmmo, Game.canClick, Letter(clean)));
		Program.Run("wait 1");
		Assert.True(Game.canClick);
		Assert.DoesNotContain("sound killData", Program.Run("click " + clean));

		Virus virus = (Virus)Game.VirusMap[0];
		string[] cells = Cells(virus).ToArray();
		Assert.Contains("sound killVir", Program.Run("click " + cells[0]));
		Assert.Equal((1, 'R'), (Game.totalDeadViruses, Letter(cells[0])));
		string shown = Click(cells.Skip(1));
		// Split gives one more piece than there are occurrences, hence the minus one.
		Assert.Equal(1, shown.Split("sound segKill").Length - 1);
		Assert.True(virus.isDestroyed);
		Assert.False(Game.hasWon);
		// Virus cells cost no charge: after all of them, chargeAmmo is still 4.
		Assert.Equal(4, Game.chargeAmmo);
		Assert.All(cells, cell => Assert.Equal('G', Letter(cell)));
		Transform tile = Seg(cells[0]).dat.transform;
		float height = tile.position.y;
		Program.Run("wait 0.5");
		Assert.NotEqual(height, tile.position.y);
	}

	[Fact]
	public void ScanSendsPulsesToTheEdgeFlashingEachTile()
	{
		Level("LvL1");
		// Scan uses the right button, which SendMouseEvents does not forward as a message. Scripts
		// see it only through Input.GetMouseButtonDown(1) in the press frame. One of the ten scans
		// is spent.
		Program.Run("scan 0 0");
		Assert.Equal(9, Game.detectAmmo);
		// 0.14 s is 7 frames; by then the neighbours of 0 0 flash magenta if infected and cyan if
		// not.
		Program.Run("wait 0.14");
		Assert.Equal(Seg(1, 0).hasVirus ? 'M' : 'C', Letter("1 0"));
		Assert.Equal(Seg(0, 1).hasVirus ? 'M' : 'C', Letter("0 1"));
		// Polls one frame at a time, for up to 4 s, until the pulse reaches the far cell 0 9, then
		// gives it two more frames to flash.
		for (int i = 0; i < 200 && !Seg(0, 9).dat.hasPulse; i++)
		{
			Program.Run("wait 0.02");
		}
		Program.Run("wait 0.04");
		Assert.Equal(Seg(0, 9).hasVirus ? 'M' : 'C', Letter("0 9"));
	}

	[Fact]
	public void HudShowsClockQuotasAndVirusHealth()
	{
		Program.Start("LvL1");
		string shown = Program.Run("wait 1");
		Assert.Matches("Clock: 1:[01][0-9]\n", shown);
		Assert.Contains("AmmoData: Max Data Corruption: 0/5\n Scans Remaining: 10/10\n", shown);
		Assert.Contains("Viruses: Virus Killed: 0%\nAlive Segments: 3  4  5  \n", shown);
		Program.Run("wait 3.5");
		IEnumerable<string> cells = Cells((Virus)Game.VirusMap[0]).Concat(Cells((Virus)Game.VirusMap[1]).Take(2));
		shown = Click(cells);
		shown += Program.Run("click " + CleanCells().First()) + Program.Run("scan " + CleanCells().Last());
		Assert.Contains("Max Data Corruption: 1/5\n Scans Remaining: 9/10", shown);
		// The three viruses have 3, 4 and 5 segments, 12 in all. Killing all of virus 0 and two
		// cells of virus 1 is 5 of 12, 41.7%, shown as 42%. The clean click and the scan move the
		// quotas to 1/5 and 9/10.
		Assert.Contains("Virus Killed: 42%\nAlive Segments: <color=Orange>4</color>  5  \n", shown);
	}

	[Fact]
	public void WinningStopsClicksShowsTheEndAndNLoadsTheNextLevel()
	{
		Level("LvL1");
		string shown = Click(AllVirusCells());
		// One segKill per virus, three in all.
		Assert.Equal(3, shown.Split("sound segKill").Length - 1);
		Assert.True(Game.hasWon);
		Assert.False(Game.canClick);
		shown += Program.Run("wait 0.1");
		Assert.Contains("GameEnd: The file has been sucessfully recovered with no preventable data loss!", shown);
		Assert.Contains("LvLData: Press 'n' to load the next infected file for recovery.", shown);
		// After a win, a click on a clean tile no longer deletes it.
		Assert.DoesNotContain("sound killData", Program.Run("click " + CleanCells().First()));
		Assert.Contains("loaded LvL2", Program.Run("key n"));
	}

	[Fact]
	public void LosingBySpentChargesOrTheClockOffersRetryAndPrevious()
	{
		Level("LvL1");
		// Each deletion is followed by a second, so clicks are allowed again; five deletions spend
		// all five charges.
		string shown = string.Concat(CleanCells().Take(5).Select(cell => Program.Run("click " + cell) + Program.Run("wait 1")));
		Assert.Matches("sound lost[12]", shown);
		Assert.True(Game.hasLost);
		Assert.DoesNotContain("sound killData", Program.Run("click " + CleanCells().Last()));
		Assert.Equal(0, Game.chargeAmmo);
		Assert.Contains("GameEnd: The file became to corrupt to recover any data, and is now junk.", shown);
		Assert.Contains("LvLData: File Quarantined:  Press 'l' to review instructions before continuing.", shown);
		// r reloads the same level; the 80 s wait (4000 frames) then runs out its clock with no
		// click.
		Assert.Contains("loaded LvL1", Program.Run("key r"));

		shown = Program.Run("wait 80");
		Assert.Matches("sound lost[12]", shown);
		Assert.True(Game.hasLost);
		Assert.Contains("the file was locked to maintain system integrety.", shown);
		Assert.Contains("loaded LvL0", Program.Run("key l"));
	}

	[Fact]
	public void EscapeAsksThenNCancelsAndASecondEscapeGoesToTheMenu()
	{
		Program.Start("LvL2");
		Assert.Contains("LvLData: Confirm return to main menu (ESC = Yes / N = Cancel)...", Program.Run("key escape"));
		// Report prints a text that changed to empty too, hence the bare "LvLData: ".
		Assert.Contains("LvLData: \n", Program.Run("key n"));
		// After n cancels, the next escape asks again instead of leaving.
		Assert.DoesNotContain("loaded", Program.Run("key escape"));
		Assert.Contains("loaded LvL0", Program.Run("key escape"));
	}

	[Fact]
	public void CameraFollowsTheFocusWhichTheScreenEdgeMovesAndTheWheelZooms()
	{
		Program.Start("LvL1");
		Program.Run("wait 3");
		Transform focus = GameObject.FindGameObjectWithTag("Focus").transform;
		Transform eye = Camera.mainCamera.transform;
		Assert.False(focus.renderer.enabled);
		Assert.Equal(focus.position.x, eye.position.x, 0.05f);
		Assert.Equal(focus.position.y + 5, eye.position.y, 0.05f);

		Program.Run("mouse 640 360");
		Program.Run("wait 1");
		Assert.Equal(7.5f, focus.position.z, 0.01f);
		// The mouse command clears the pointed object and only moves the pointer; y = 20 of 720 is
		// near the bottom edge.
		Program.Run("mouse 640 20");
		Program.Run("wait 1");
		Assert.InRange(focus.position.z, 3, 6);

		camControl zoom = eye.gameObject.GetComponent<camControl>();
		// Input.EndFrame zeroes the wheel, so each scroll command is a single frame of wheel
		// input.
		Program.Run("scroll 10");
		Assert.Equal((4.7f, -4f), (zoom.height, zoom.depth));
		Program.Run("scroll -10");
		Assert.Equal((9.5f, -8f), (zoom.height, zoom.depth));
	}

	[Fact]
	public void HoverLightsSpinsAndFadesBackWhenLeft()
	{
		Level("LvL1");
		string cell = CleanCells().First();
		// The hover frame sends OnMouseEnter, which plays highlighted and turns the tile yellow.
		Assert.Contains("sound highlighted", Program.Run("hover " + cell));
		Assert.Equal('Y', Letter(cell));
		Program.Run("wait 0.2");
		Transform tile = Seg(cell).dat.transform;
		Assert.NotEqual(0, tile.rotation.x + tile.rotation.y + tile.rotation.z);
		// Moving the mouse clears the pointed object, so the next frame sends OnMouseExit.
		Program.Run("mouse 640 360");
		Program.Run("wait 0.1");
		Assert.Equal('~', Letter(cell));
		Program.Run("wait 1");
		Assert.Equal('B', Letter(cell));
		Assert.Equal((0f, 0f, 0f), (tile.rotation.x, tile.rotation.y, tile.rotation.z));

		// At a high frame rate each frame turns the tile by less than a degree.
		Engine.step = 0.002f;
		try
		{
			// At step 0.002, "wait 0.2" is 100 frames and "wait 1" is 500, yet the rotation must
			// still settle to exactly zero.
			Program.Run("hover " + cell);
			Program.Run("wait 0.2");
			Program.Run("mouse 640 360");
			Program.Run("wait 1");
			Assert.Equal((0f, 0f, 0f), (tile.rotation.x, tile.rotation.y, tile.rotation.z));
		}
		finally
		{
			// Engine.step is static and shared with every later test, so it is restored even when
			// an assertion fails.
			Engine.step = 0.02f;
		}
	}

	[Fact]
	public void HoldingTheRevealKeyShowsInfectedTiles()
	{
		Level("LvL1");
		// hold keeps ] in the held set across frames until release.
		Program.Run("hold ]");
		string board = Program.Run("board");
		for (int x = 0; x < 10; x++)
			for (int y = 0; y < 10; y++)
				Assert.Equal(Seg(x, y).hasVirus ? 'M' : 'B', board[(9 - y) * 11 + x]);
		Program.Run("release ]");
		Assert.Matches("^[B\n]+camera", Program.Run("board"));
	}

	[Fact]
	public void ColorMouseIsRedWhilePressedAndEachReleaseToggles()
	{
		Program.Start("LvL0");
		Material look = GameObject.Find("Cube").GetComponent<Renderer>().material;
		Program.Run("hover Cube");
		// Pressing directly, with a one-frame wait (0.02 s), keeps the press and the release in
		// separate checks, unlike click.
		Input.PressMouse(0);
		Program.Run("wait 0.02");
		Assert.Equal(Color.red, look.color);
		Input.ReleaseMouse(0);
		Program.Run("wait 0.02");
		Assert.Equal(Color.white, look.color);
		Program.Run("click Cube");
		// The click's press and release leave the cube black, where the earlier release left it
		// white.
		Assert.Equal(Color.black, look.color);
	}
}
