using System.Linq;
using System.Collections;
using UnityScript.Lang;
using Xunit;

public class RuleTests
{
	[Fact]
	public void VirusDirectionsStepOneCellAndUnknownStaysPut()
	{
		GameData game = new GameData();
		Assert.Equal(new[] { 0, 0, 1, -1, 0 }, new[] { "n", "s", "e", "w", "up" }.Select(game.VirusDirectionX));
		Assert.Equal(new[] { 1, -1, 0, 0, 0 }, new[] { "n", "s", "e", "w", "up" }.Select(game.VirusDirectionY));
	}

	[Fact]
	public void WillFitKeepsVirusesOnTheGridAndApart()
	{
		GameData game = new GameData();
		game.rows = 4;
		game.cols = 3;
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

		Assert.False(game.willFit(1, 0, 3, "w"));
		Assert.False(game.willFit(3, 2, 2, "e"));
		Assert.False(game.willFit(0, 0, 2, "s"));
		Assert.False(game.willFit(0, 1, 3, "n"));
		Assert.False(game.willFit(0, 1, 3, "e"));
		Assert.True(game.willFit(0, 0, 4, "e"));
		Assert.True(game.willFit(3, 0, 3, "n"));
	}

	[Fact]
	public void HealthColoursShowTheFullSize()
	{
		GameData game = new GameData();
		Assert.Equal("<color=Red>4</color>", game.colorizePercentage(1, 4));
		Assert.Equal("<color=Orange>4</color>", game.colorizePercentage(2, 4));
		Assert.Equal("<color=Yellow>3</color>", game.colorizePercentage(2, 3));
		Assert.Equal("4", game.colorizePercentage(3, 4));
	}

	[Fact]
	public void AmmoColoursFollowTheShareLeftOrSpent()
	{
		AmmoDsply ammo = new AmmoDsply();
		Assert.Equal("<color=Red>1</color>", ammo.colorizePercentage(1, 5));
		Assert.Equal("<color=Red>0</color>", ammo.colorizePercentage(0, 0));
		Assert.Equal("<color=Orange>2</color>", ammo.colorizePercentage(2, 4));
		Assert.Equal("<color=Yellow>3</color>", ammo.colorizePercentage(3, 5));
		Assert.Equal("3", ammo.colorizePercentage(3, 4));
		Assert.Equal("<color=Red>4</color>", ammo.colorizePercentageInvert(4, 5));
		Assert.Equal("<color=Orange>2</color>", ammo.colorizePercentageInvert(2, 4));
		Assert.Equal("<color=Yellow>2</color>", ammo.colorizePercentageInvert(2, 5));
		Assert.Equal("1", ammo.colorizePercentageInvert(1, 5));
	}
}
