/*
 * The painted grid's jobs, driven as the game drives them: clicks and frames through the player
 * loop, and public methods as button presses, on the example's own scene.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GridTests
{
	public GridTests()
	{
		Console.SetOut(new StringWriter());
	}

	internal static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
		}
	}

	static void Paint(int tool, params (int x, int z)[] cells)
	{
		Do("button Grid SelectColor " + tool);
		foreach ((int x, int z) in cells)
		{
			Do($"click {x * 10 + 5} {z * 10 + 5}");
		}
	}

	// The grid as show prints it, and row z of it: its letters, or its labels.
	static string Grid() => string.Join("\n", Program.Show().Split('\n').Take(20));
	static string Row(int z) => Grid().Split('\n')[19 - z][..20];
	static string Label(int x, int z) => Grid().Split('\n')[19 - z][22..].Split(' ')[x];

	static void PressUntilPath()
	{
		for (int i = 0; i < 100 && !Grid().Contains('*'); i++)
		{
			Do("button Grid ButtonClicked");
		}
	}

	[Fact]
	public void PaintsWithTheSixToolsKeepingOneStartAndOneDestination()
	{
		Program.Build("BFS_Scene");
		Paint(0, (1, 1), (2, 1));
		Paint(1, (5, 5), (6, 5));
		Paint(2, (3, 3));
		Paint(3, (4, 3), (5, 3));
		Paint(4, (6, 3));
		Paint(5, (5, 3));

		Assert.Equal("..S.................", Row(1));
		Assert.Equal("......D.............", Row(5));
		Assert.Equal("...#~.f.............", Row(3));
	}

	[Fact]
	public void PaintingLeavesObstaclesEndpointsAndTheOffGridAloneAndStopsDuringASearch()
	{
		Program.Build("BFS_Scene");
		Paint(0, (1, 1));
		Paint(1, (8, 1));
		Paint(2, (3, 1));
		Paint(5, (3, 1), (1, 1), (8, 1));
		Assert.Equal(".S.#....D...........", Row(1));

		// Off the cells on the mesh's edge, and off the mesh.
		Do("click -0.05 15", "click 250 15");
		Do("button Grid ButtonClicked");
		Paint(2, (5, 1));
		Assert.Equal(".S.#....D...........", Row(1));
	}

	[Fact]
	public void BfsCountsLayersAroundAWall()
	{
		Program.Build("BFS_Scene");
		Paint(0, (2, 2));
		Paint(1, (2, 6));
		Paint(2, (1, 4), (2, 4), (3, 4));
		PressUntilPath();

		Assert.Equal(7, Grid().Count(c => c == '*'));
		Assert.Equal("8", Label(2, 6));
		Assert.Equal("0", Label(2, 2));
	}

	// In slow steps too, as the demo's first clips take them: the search ends when the destination
	// is taken from the queue, so a cheaper way found later still counts (4.55, not 4.63).
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DijkstraPaysForSlowGroundAndTakesTheFastGround(bool slowSteps)
	{
		Program.Build("DijkstraScene");
		Paint(0, (0, 0));
		Paint(1, (4, 0));
		Paint(3, (2, 0), (2, 1));
		Paint(4, (1, 2), (2, 2), (3, 2));
		if (slowSteps)
		{
			SquareGrid grid = Program.Find("Grid").GetComponent<SquareGrid>();
			Dijkstra slow = new Dijkstra(grid.GetCell(0, 0), grid.GetCell(4, 0), grid, AlgorithmBaseClass.State.SLOW_SEARCHING);
			while (!slow.IsDone())
			{
				slow.Step();
			}
		}
		PressUntilPath();

		Assert.Equal("o***o", Row(2)[..5]);
		Assert.Equal("*oOo*", Row(1)[..5]);
		Assert.Equal("SoOoD", Row(0)[..5]);
		Assert.Equal("4.6", Label(4, 0));
	}

	[Fact]
	public void AstarAddsTheChosenHeuristicToTheCost()
	{
		Program.Build("AStarScene");
		Astar.heuristicsType = Astar.HeuristicsType.EUCLIDEAN;
		Do("button Grid changeHeuristics");
		Paint(0, (0, 0));
		Paint(1, (5, 0));
		Paint(2, (2, 0), (2, 1));
		Do("button Grid ButtonClicked", "button Grid ButtonClicked");
		// Manhattan: 1.4 to the cell, 4 + 1 from it to the destination.
		Assert.Equal("6.4", Label(1, 1));

		PressUntilPath();
		Assert.Equal("o*#*++", Row(1)[..6]);
		Assert.Equal("So#+*D", Row(0)[..6]);

		// Around the wall is cheaper than through the slow cell beside the destination.
		Program.Build("AStarScene");
		Paint(0, (0, 0));
		Paint(1, (4, 0));
		Paint(3, (3, 0));
		Paint(2, (3, 1));
		PressUntilPath();
		Assert.Equal("oo*#*", Row(1)[..5]);
	}

	[Fact]
	public void ResetGridClearsTheGridForANewSearch()
	{
		Program.Build("BFS_Scene");
		string empty = Grid();
		Paint(0, (0, 0));
		Paint(1, (3, 0));
		PressUntilPath();
		Do("button Grid ResetGrid");
		Assert.Equal(empty, Grid());

		Paint(0, (0, 1));
		Paint(1, (0, 4));
		PressUntilPath();
		Assert.Equal("**", Row(2)[..1] + Row(3)[..1]);
	}

	[Fact]
	public void TriggerObstaclesTogglesThemAndResetsTheGrid()
	{
		Program.Build("BFS_Scene");
		Paint(0, (0, 0));
		Do("button Grid TriggerObstacles");
		Assert.Contains("Obstacles inactive", Program.Show());
		Assert.Equal('.', Row(0)[0]);

		Do("button Grid TriggerObstacles");
		Assert.Contains("Obstacles active", Program.Show());
	}

	[Theory]
	[InlineData("BFS_Scene", 17, 0, "3")]
	[InlineData("DijkstraScene", 9, 34, "3")]
	[InlineData("AStarScene", 17, 0, "-")]
	public void TimelineDemoPlacesItsCellsAndStopsWhenTheSearchIsDoneAgainAfterAReset(string scene, int destinationZ, int riverCells, string labelThreeAboveStart)
	{
		Program.Build(scene);
		SquareGrid grid = Program.Find("Grid").GetComponent<SquareGrid>();
		for (int run = 0; run < 2; run++)
		{
			Do("button Grid AnimationClicked");
			for (int i = 0; i < 400 && !Grid().Contains('*'); i++)
			{
				Do("frames 1");
			}
			Assert.Equal('S', Row(9)[7]);
			Assert.Equal('D', Row(destinationZ)[17]);
			Assert.Contains('*', Grid());
			// The demo goes fast in the middle of a BFS layer, which then ends at its own depth.
			Assert.Equal(labelThreeAboveStart, Label(7, 12));
			Assert.Equal(riverCells, Enumerable.Range(0, 400).Count(i => grid.GetCell(i % 20, i / 20).weight == SquareGridEditor.slowWeight));

			// A timeline still playing would place the start again.
			Do("button Grid ResetGrid", "frames 1");
			Assert.DoesNotContain('S', Grid());
		}
	}

	[Fact]
	public void PressingWithoutEndpointsOrAlgorithmDoesNothingAndWhileSearchingGoesFast()
	{
		Program.Build("BFS_Scene");
		Paint(0, (5, 5));
		Do("button Grid ButtonClicked", "button Grid ButtonClicked");
		Assert.Equal("-", Label(5, 5));

		Program.Build("MainMenuScene");
		Paint(0, (5, 5));
		Paint(1, (5, 9));
		Do("button Grid ButtonClicked", "button Grid ButtonClicked");
		Assert.Equal("-", Label(5, 5));

		// The second press of a search takes a whole layer at once.
		Program.Build("BFS_Scene");
		Paint(0, (5, 5));
		Paint(1, (5, 9));
		Do("button Grid ButtonClicked", "button Grid ButtonClicked");
		Assert.Equal("....+S+.............", Row(5));
		Assert.Equal("1 1 1 1", string.Join(" ", Label(4, 5), Label(6, 5), Label(5, 4), Label(5, 6)));
	}
}
