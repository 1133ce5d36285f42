/*
 * Checks the game rules in two ways: directly on freshly built GameData and AmmoDsply objects, and
 * through loaded levels driven by Program commands with the JobTests helpers. Values are checked
 * on the objects' fields, and outcomes through the text each command returns.
 */
using System.Linq;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class RuleTests
{
	[Fact]
	public void VirusDirectionsStepOneCellAndUnknownStaysPut()
	{
		GameData game = new GameData();
		// The fifth direction is unrecognised, so it gives a zero step on both axes.
		Assert.Equal(new[] { 0, 0, 1, -1, 0 }, new[] { "n", "s", "e", "w", "up" }.Select(game.VirusDirectionX));
		Assert.Equal(new[] { 1, -1, 0, 0, 0 }, new[] { "n", "s", "e", "w", "up" }.Select(game.VirusDirectionY));
	}

	[Fact]
	public void WillFitKeepsVirusesOnTheGridAndApart()
	{
		GameData game = new GameData();
		game.rows = 4;
		game.cols = 3;
		// Each level segment starts clean, except the one infected cell at x 2, y 1 set below.
		game.landMap = new ArrayList();
		for (int x = 0; x < game.rows; x++)
		{
			Array row = new Array();
			for (int y = 0; y < game.cols; y++)
			{
				row.Add(new LandSeg());
			}
			game.landMap.Add(row);
		}
		((LandSeg)((Array)game.landMap[2])[1]).hasVirus = true;

		// The first argument steps along the four rows and the second along the three columns, so
		// a west run from x 1 of length 3 reaches x -1.
		Assert.False(game.willFit(1, 0, 3, "w"));
		Assert.False(game.willFit(3, 2, 2, "e"));
		Assert.False(game.willFit(0, 0, 2, "s"));
		Assert.False(game.willFit(0, 1, 3, "n"));
		// This run stays on the grid, but its third cell lands on the infected segment at x 2, y
		// 1.
		Assert.False(game.willFit(0, 1, 3, "e"));
		Assert.True(game.willFit(0, 0, 4, "e"));
		Assert.True(game.willFit(3, 0, 3, "n"));
	}

	[Fact]
	public void HealthColoursShowTheFullSize()
	{
		GameData game = new GameData();
		// The shown number is the second argument. The colour follows the first as a share of it:
		// 1 of 4 is red, 2 of 4 orange, 2 of 3 yellow, 3 of 4 plain.
		Assert.Equal("<color=Red>4</color>", game.colorizePercentage(1, 4));
		Assert.Equal("<color=Orange>4</color>", game.colorizePercentage(2, 4));
		Assert.Equal("<color=Yellow>3</color>", game.colorizePercentage(2, 3));
		Assert.Equal("4", game.colorizePercentage(3, 4));
	}

	[Fact]
	public void AmmoColoursFollowTheShareLeftOrSpent()
	{
		AmmoDsply ammo = new AmmoDsply();
		// Here the first argument is shown. An empty 0 of 0 still counts as red.
		Assert.Equal("<color=Red>1</color>", ammo.colorizePercentage(1, 5));
		Assert.Equal("<color=Red>0</color>", ammo.colorizePercentage(0, 0));
		Assert.Equal("<color=Orange>2</color>", ammo.colorizePercentage(2, 4));
		Assert.Equal("<color=Yellow>3</color>", ammo.colorizePercentage(3, 5));
		Assert.Equal("3", ammo.colorizePercentage(3, 4));
		// The inverted form colours by the share already spent, so 4 of 5 spent is red.
		Assert.Equal("<color=Red>4</color>", ammo.colorizePercentageInvert(4, 5));
		Assert.Equal("<color=Orange>2</color>", ammo.colorizePercentageInvert(2, 4));
		Assert.Equal("<color=Yellow>2</color>", ammo.colorizePercentageInvert(2, 5));
		Assert.Equal("1", ammo.colorizePercentageInvert(1, 5));
	}
}

/// <summary>
/// The rules under the jobs that the job tests don't reach, in the example's scenes.
/// </summary>
public class SceneRuleTests
{
	[Fact]
	public void EveryLevelPlacesItsVirusesInsideTheGridWithoutOverlap()
	{
		for (int n = 1; n <= 9; n++)
		{
			Program.Start("LvL" + n);
			GameData game = JobTests.Game;
			string[] cells = JobTests.AllVirusCells().ToArray();
			// A level's virus count must equal the summed virus sizes, and every cell must be
			// distinct, on the grid and flagged as infected.
			Assert.Equal(game.VirusMap.Cast<Virus>().Sum(virus => virus.size), game.totalViruses);
			Assert.Equal(game.totalViruses, cells.Distinct().Count());
			Assert.All(cells.Select(JobTests.At), at => Assert.True(at[0] >= 0 && at[0] < game.rows && at[1] >= 0 && at[1] < game.cols));
			Assert.Equal(game.totalViruses, cells.Count(cell => JobTests.Seg(cell).hasVirus));
		}
	}

	[Fact]
	public void ClockShowsMinutesAndSecondsBlinkingYellowThenRed()
	{
		Program.Start("LvL1");
		ClockDsply clock = Object.FindObjectsOfType<ClockDsply>()[0];
		// Seconds are truncated, so 75.5 shows 1:15.
		string[] shown = new[] { 75.5f, 31.5f, 30.5f, 10.5f }.Select(left => { clock.startTime = left; clock.ShowTime(); return clock.guiText.text; }).ToArray();
		Assert.Equal(new[] { "1:15", "0:31", "<color=yellow>0:30</color>", "<color=red>0:10</color>" }, shown);
	}

	[Fact]
	public void WinningAfterASpentChargeIsAPartialRecovery()
	{
		JobTests.Level("LvL1");
		// Clicking a clean cell first spends a charge, which turns the later full clear into a
		// partial recovery.
		Program.Run("click " + JobTests.CleanCells().First());
		Program.Run("wait 1");
		string shown = JobTests.Click(JobTests.AllVirusCells());
		Assert.Contains("GameEnd: The file was partially recovered with 20% of tollerable data loss.", shown);
	}

	[Fact]
	public void LevelControlWrapsAfterTheLastLevelAndOffersThePreviousOne()
	{
		JobTests.Level("LvL9");
		string shown = JobTests.Click(JobTests.AllVirusCells());
		shown += Program.Run("wait 0.1");
		Assert.Contains("LvLData: All infected files recovered. You may now close this utility, or press 'n'.", shown);
		// After the last level, 'n' wraps round to LvL0.
		Assert.Contains("loaded LvL0", Program.Run("key n"));

		Program.Start("LvL3");
		// Emptying the charges and calling checkLost triggers the quarantine, and 'l' then loads
		// the level below.
		JobTests.Game.chargeAmmo = 0;
		JobTests.Game.checkLost();
		Assert.Contains("LvLData: File Quarantined: Press 'l' to practice on a less difficult files.\nOr press 'r', to reset.\n", Program.Run("wait 0.1"));
		Assert.Contains("loaded LvL2", Program.Run("key l"));
	}
}
