/*
 * Takes the start and target nodes from the sibling AStarGrid. It then repeatedly removes the open
 * node with the lowest fCost, preferring the lower hCost on ties, and returns when that node is
 * the target; otherwise it closes the node and opens its walkable neighbours at their new costs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathPlanner : MonoBehaviour
{
	AStarGrid grid;
	
	void Awake()
	{
		grid = GetComponent<AStarGrid>();
	}
	
	public void FindPath(Vector3 startPos, Vector3 targetPos)
	{
		Node startNode = grid.NodeFromWorldPoint(startPos);
		Node targetNode = grid.NodeFromWorldPoint(targetPos);
	
		List<Node> openNodes = new List<Node>();
		HashSet<Node> closedNodes = new HashSet<Node>();
		openNodes.Add(startNode);
		startNode.gCost = 0;
		
		while(openNodes.Count > 0)
		{
			Node cur = openNodes[0];
			
			for(int i = 1; i < openNodes.Count; i++)
			{
				// A linear scan, so each pick costs time in proportion to the open list's size.
				if(openNodes[i].fCost() < cur.fCost() || (openNodes[i].fCost() == cur.fCost() && openNodes[i].hCost < cur.hCost))
				{
					cur = openNodes[i];
				}
			}
			
			openNodes.Remove(cur);
			closedNodes.Add(cur);
			
			if(cur == targetNode)
			{
				return;
			}

			foreach(Node neighbor in grid.GetNeighbors(cur))
			{
				if(!neighbor.walkable || closedNodes.Contains(neighbor))
				{
					continue;
				}

				int newCost = cur.gCost + GetDistance(cur, neighbor);
				if(!openNodes.Contains(neighbor) || newCost < neighbor.gCost)
				{
					neighbor.gCost = newCost;
					neighbor.hCost = GetDistance(neighbor, targetNode);
					if(!openNodes.Contains(neighbor))
					{
						openNodes.Add(neighbor);
					}
				}
			}
		}
	}

	// Node costs are ints: 10 a straight step and 14 a diagonal one.
	int GetDistance(Node a, Node b)
	{
		int dx = Mathf.Abs(a.x_ind - b.x_ind);
		int dy = Mathf.Abs(a.y_ind - b.y_ind);

		if(dx > dy)
		{
			return 14*dy + 10*(dx - dy);
		}
		return 14*dx + 10*(dy - dx);
	}
}
