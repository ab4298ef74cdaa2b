/*
 * Builds a grid of Node objects over a rectangle on the XZ plane, centred on this object's
 * position. A node is unwalkable when a box at its centre overlaps a collider in unwalkableMask.
 * Start fills the grid once, and NodeFromWorldPoint then maps a world position to the node that
 * contains it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AStarGrid : MonoBehaviour
{
	public LayerMask unwalkableMask;
	public Vector2 gridWorldSize;
	public float nodeRadius;
	
	Node[,] grid;
	float nodeDiameter;
	int gridSizeX, gridSizeY;
	Vector3 worldBottomLeft;

	// Use this for initialization
	void Start()
	{
		nodeDiameter = nodeRadius * 2;
		gridSizeX = Mathf.CeilToInt(gridWorldSize.x/nodeDiameter);
		gridSizeY = Mathf.CeilToInt(gridWorldSize.y/nodeDiameter);

		gridWorldSize.x = gridSizeX*nodeDiameter;
		gridWorldSize.y = gridSizeY*nodeDiameter;

		worldBottomLeft = transform.position - Vector3.right*gridWorldSize.x/2 - Vector3.forward*gridWorldSize.y/2;

		CreateGrid();
	}
	
	void CreateGrid()
	{
		grid = new Node[gridSizeX, gridSizeY];

		for(int i = 0; i < gridSizeX; i++)
		{
			for(int j = 0; j < gridSizeY; j++)
			{
				Vector3 worldPoint = worldBottomLeft + Vector3.right * (i*nodeDiameter + nodeRadius) + Vector3.forward * (j*nodeDiameter + nodeRadius);
				// The box is one cell wide and one unit tall around the node's centre.
				bool walkable = !Physics.CheckBox(worldPoint, new Vector3(nodeRadius, 0.5f, nodeRadius), Quaternion.identity, unwalkableMask);
				grid[i,j] = new Node(walkable, worldPoint, i, j);
			}
		}
	}
	
	public Node NodeFromWorldPoint(Vector3 wp)
	{
		// Points left of or below the grid give negative indices, and the method returns null for
		// them.
		int xInd = Mathf.FloorToInt((wp.x - worldBottomLeft.x)/nodeDiameter);
		int yInd = Mathf.FloorToInt((wp.z - worldBottomLeft.z)/nodeDiameter);

		if(xInd < 0 || xInd >= gridSizeX || yInd < 0 || yInd >= gridSizeY)
		{
			return null;
		}

		return grid[xInd, yInd];
	}
	
	/// <summary>
	/// The up to eight nodes around n that lie within the grid.
	/// </summary>
	public List<Node> GetNeighbors(Node n)
	{
		List<Node> neighbors = new List<Node>();

		for(int i = -1; i <= 1; i++)
		{
			for(int j = -1; j <= 1; j++)
			{
				int x = n.x_ind + i;
				int y = n.y_ind + j;

				if((i != 0 || j != 0) && x >= 0 && x < gridSizeX && y >= 0 && y < gridSizeY)
				{
					neighbors.Add(grid[x, y]);
				}
			}
		}
		return neighbors;
	}
}
