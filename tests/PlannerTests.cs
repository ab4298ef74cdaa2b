/*
 * The world-space A* on the example's Planner, whose Wall stands between the two ends.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlannerTests
{
	[Fact]
	public void PlannerFindsTheWayAroundTheWall()
	{
		Console.SetOut(new StringWriter());
		Program.Build("BFS_Scene");
		AStarGrid grid = Program.Find("Planner").GetComponent<AStarGrid>();

		// Nodes are 10 units wide from (270, -20); the Wall covers the third column's lower three.
		Assert.False(grid.NodeFromWorldPoint(new Vector3(295, 0, -15)).walkable);
		Assert.True(grid.NodeFromWorldPoint(new Vector3(295, 0, 15)).walkable);
		Assert.Null(grid.NodeFromWorldPoint(new Vector3(265, 0, 0)));
		Assert.Equal(3, grid.GetNeighbors(grid.NodeFromWorldPoint(new Vector3(275, 0, -15))).Count);
		Assert.Equal(8, grid.GetNeighbors(grid.NodeFromWorldPoint(new Vector3(285, 0, -5))).Count);

		// Up to the free top row and down again: four diagonal steps and two straight ones.
		Node target = grid.NodeFromWorldPoint(new Vector3(315, 0, -15));
		Program.Find("Planner").GetComponent<PathPlanner>().FindPath(new Vector3(275, 0, -15), new Vector3(315, 0, -15));
		Assert.Equal(76, target.gCost);
	}
}
