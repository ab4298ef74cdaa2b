/*
 * Takes the start and target nodes from the sibling AStarGrid. It then repeatedly removes the open
 * node with the lowest fCost, preferring the lower hCost on ties, and returns when that node is
 * the target.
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
	
	void FindPath(Vector3 startPos, Vector3 targetPos)
	{
		Node startNode = grid.NodeFromWorldPoint(startPos);
		Node targetNode = grid.NodeFromWorldPoint(targetPos);
	
		List<Node> openNodes = new List<Node>();
		HashSet<Node> closedNodes = new HashSet<Node>();
		openNodes.Add(startNode);
		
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
			closedNodes.Remove(cur);
			
			if(cur == targetNode)
			{
				return;
			}
		}
	}
}
