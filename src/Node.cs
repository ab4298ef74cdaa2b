/*
 * Cell record for the A* grid: walkability, world centre, array indices, and the two costs whose
 * sum ranks it.
 */
using UnityEngine;

public class Node
{
	public bool walkable;
	public Vector3 worldPosition;
	
	public int gCost;
	public int hCost;

	public int x_ind, y_ind;
	
	public Node(bool _walkable, Vector3 _position, int _x, int _y)
	{
		walkable = _walkable;
		worldPosition = _position;
		x_ind = _x;
		y_ind = _y;
	}
	
	public int fCost()
	{
		return gCost + hCost;
	}
}
