/*
 * Dijkstra search over an eight-way grid, with step costs taken from cell weights. Like the A*
 * class, it runs as a slow pipeline of single colour and label changes or as fast steps, but it is
 * keyed on cost so far alone. Each fast step expands every queued cell tied with the first
 * priority. Stale queue duplicates are skipped through visited, parents mark discovery, and
 * colours depend on whether a cell is slow, fast or normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Dijkstra : AlgorithmBaseClass {

    private readonly Vector2[] allDirections = {
		new Vector2(0,1),
		new Vector2(1,1),
		new Vector2(1,0),
		new Vector2(1,-1),
		new Vector2(0,-1),
		new Vector2(-1,-1),
		new Vector2(-1,0),
		new Vector2(-1,1)
	};

	public static Vector2Int[] defaultRiver = 
		{
			new Vector2Int(10,0),
			new Vector2Int(11,0),
			new Vector2Int(12,0),
			
			new Vector2Int(10,1),
			new Vector2Int(11,1),
			new Vector2Int(12,1),
			
			new Vector2Int(10,2),
			new Vector2Int(11,2),
			new Vector2Int(12,2),
			
			new Vector2Int(10,3),
			new Vector2Int(11,3),
			new Vector2Int(12,3),
			
			new Vector2Int(10,4),
			new Vector2Int(11,4),
			new Vector2Int(12,4),
			
			new Vector2Int(10,5),
			new Vector2Int(11,5),
			new Vector2Int(12,5),
			
			new Vector2Int(10,7),
			new Vector2Int(11,7),
			new Vector2Int(12,7),
			
			new Vector2Int(10,8),
			new Vector2Int(11,8),
			new Vector2Int(12,8),
			
			new Vector2Int(10,9),
			new Vector2Int(11,9),
			new Vector2Int(12,9),
			
			new Vector2Int(10,10),
			new Vector2Int(11,10),
			new Vector2Int(12,10),
			
			new Vector2Int(10,11),
			new Vector2Int(11,11),
			new Vector2Int(12,11),
			
			
			new Vector2Int(5,10)
		};
	 
	protected bool found;
	protected int frontierElements;
	protected bool increaseDist;
	private  PriorityQueue<SquareCell> toSearch;
	/// <summary>
	/// A cell whose cost dropped after labelling is recoloured first, then relabelled and queued
	/// again.
	/// </summary>
	protected Queue<SquareCell> toUpdateColor;
	protected Queue<SquareCell> toUpdateDrawing;
	protected List<SquareCell> writtenRotated;
	/// <summary>
	/// Set when a cell is expanded; any later entry of that cell is dropped.
	/// </summary>
	private bool[,] visited;



	
	public Dijkstra(SquareCell s, SquareCell e, SquareGrid g, State init_state)
		: base(s, e, g, init_state)
	{
		found = false;
        frontierElements = 1;
		increaseDist = true;
		
		toSearch = new PriorityQueue<SquareCell>();
		toSearch.Enqueue(start);
		visited = new bool[grid.height, grid.width];
		System.Array.Clear(visited, 0, visited.Length);
		
		toUpdateDrawing = new Queue<SquareCell>();
		toUpdateColor = new Queue<SquareCell>();
		writtenRotated = new List<SquareCell>();

		// The base constructor has already drawn start's label.
		start.costSoFar = 0f;
		SetupNeighbourCells();

	}
	
	/// <summary>
	/// Runs once from the constructor. Walls are in no neighbour list, so they are never reached.
	/// </summary>
	void SetupNeighbourCells()
	{
		for(int z = 0; z < grid.height; z++)
		{
			for(int x = 0; x < grid.width; x++)
			{
				if(grid.GetCell(x,z).IsFree())
					grid.GetCell(x,z).Neighbors  = GetNeighbors(x,z,allDirections);
			}
		}
	}
	
	public bool IsWithinBounds(int x, int z){
		return (x >= 0 && x < grid.width)
			&& (z >= 0 && z < grid.height);
		
	}
	List<SquareCell> GetNeighbors(int x, int y, Vector2[] directions){
		
		List<SquareCell> list = new List<SquareCell>();
		foreach(Vector2 direction in directions){
			int possibleX = x + (int)direction.x;
			int possibleY = y + (int)direction.y;
			
			if(IsWithinBounds(possibleX, possibleY) && grid.GetCell(possibleX,possibleY) != null  && grid.GetCell(possibleX,possibleY).IsFree())
				list.Add(grid.GetCell(possibleX,possibleY));
		}
		return list;
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// One visible change per call, served in the order recolour, highlight, relabel, label a new
	/// cell, expand. All visual steps of one expansion finish before the next cell is taken.
	/// </summary>
	public override void SmallStep()
	{
		if(toUpdateColor.Count > 0)
		{
			
			
			SquareCell c = toUpdateColor.Dequeue();
			Debug.Log("Updating Color (" + c.x + "," + c.z+ ")");

			if(c != end)
				grid.ColorCell(c,SquareGridEditor.recomputeColor);
			
			toUpdateDrawing.Enqueue(c);
		}
		else if( toHighlight.Count > 0 )
		{
		
			SquareCell c = toHighlight.Dequeue();
			Debug.Log("Highlighting Color (" + c.x + "," + c.z+ ")");
			if(c != end)
				MarkToExplore(c);
			toComputeDistance.Enqueue(c);	
		}
		else if( toUpdateDrawing.Count > 0)
		{

			SquareCell c = toUpdateDrawing.Dequeue();
			Debug.Log("Updating Distance (" + c.x + "," + c.z+ ")");
			if(c != end)
				MarkToExplore(c);
			DrawDistance(c);
			// Pushed again at its lower cost. The old entry stays in the queue and is dropped
			// later by the visited check.
			c.Priority = c.costSoFar;
			writtenRotated.Add(c);
			toSearch.Enqueue(c);
			
		}
		else if( toComputeDistance.Count > 0 )
		{
		
			SquareCell c = toComputeDistance.Dequeue();
			Debug.Log("Computing Distance (" + c.x + "," + c.z+ ")");


			
			DrawDistance(c);
			writtenRotated.Add(c);
		

			c.Priority = c.costSoFar;
			
			toSearch.Enqueue(c);
		}
		else if(toSearch.Count > 0)
		{
			
			Debug.Log("VISITING SOMETHING");
			SquareCell c = toSearch.Dequeue();
			Debug.Log("toSearch (" + c.x + "," + c.z +")");
			
			// A stale duplicate: the next action runs now so this call still shows a change.
			if(visited[c.z,c.x])
			{
				SmallStep();
				return;
			}
			
			
			visited[c.z,c.x] = true;
			// End's cost is final once it is dequeued, so the search stops here.
			if(c == end)
			{
				state = State.FOUND;
				return;
			}
			Debug.Log("\tNeighbors: " + c.Neighbors.Count);

			foreach(SquareCell neigh in c.Neighbors)
			{
               

				if(!visited[neigh.z,neigh.x])
				{
					Debug.Log("Not visited: " + neigh.x + "," + neigh.z +")");
					float distance = getDistance(c,neigh);
					float newDist = distance + c.costSoFar;
					
					// A null parent means the cell is new. Setting the parent here stops a second
					// highlight.
					if(parent[neigh.z,neigh.x] == null) //not discovered yet, highlight
					{
						toHighlight.Enqueue(neigh);
						parent[neigh.z,neigh.x] = c;
                        neigh.costSoFar = newDist;
					}
					else if(neigh.costSoFar - newDist > 0.001)
					{
                    
						toUpdateColor.Enqueue(neigh);
						parent[neigh.z,neigh.x] = c;
                        neigh.costSoFar = newDist;
                    }
				}
			}
			
			if(c != start)
			{
				MarkExplored(c);
			}
			else
			{
				// Start is not recoloured, so the next action runs in this call.
				SmallStep();
			}
		}
		else state = State.DONE;
	}
	
	
	
	public override void BuildPath()
	{
		// Colours each cell from end's parent back to start, which is its own parent, leaving
		// start and end to the editor.
		SquareCell p = parent[end.z,end.x];
		
		//don't grid.ColorCell start and end, since the Editor takes care
		while(parent[p.z,p.x] != p)
		{
			grid.ColorCell(p,SquareGridEditor.pathColor);
			
			p = parent[p.z,p.x];
		}
		state = State.DONE;
		
		
	}
	
	
	public override void ComputeNextFrontier()
	{
		
		if(toSearch.Count > 0)
		{
		
			// Expands one band: every cell whose priority is within 0.001 of the first, including
			// neighbours pushed during this call that land in it. E.g. with 2.0, 2.0005 and 3.4
			// queued, the first two are expanded together. Finding end returns at once.
			float curPriority = toSearch.Peek().Priority;
			do
			{

				SquareCell c = toSearch.Dequeue();
				
				if(!visited[c.z,c.x])
				{
					
					visited[c.z,c.x] = true;
					if(c == end)
					{
						state = State.FOUND;
						return;
					}
					foreach(SquareCell neigh in c.Neighbors)
					{
						
						
						
						if(!visited[neigh.z,neigh.x])
						{
							float distance = getDistance(c,neigh);
							float newDist = distance + c.costSoFar;
							
							
							// Takes a neighbour that is new or cheaper by more than 0.001. Its
							// label is redrawn at once and a new queue entry is pushed.
							if(parent[neigh.z,neigh.x] == null || neigh.costSoFar - newDist > 0.001)
							{
								
								parent[neigh.z,neigh.x] = c;
								neigh.costSoFar = newDist;
								DrawDistance(neigh);
								neigh.Priority = neigh.costSoFar;
								
								toSearch.Enqueue(neigh);
								
								
								
								if(neigh == end)
								{
									// The continue comes before MarkToExplore, so end is not
									// recoloured; the search stops when end is dequeued.
									continue;
								}
								
								
								MarkToExplore(neigh);
								
							}
						}
					}
					
					
					
					
					
					// Start keeps the editor's colour and is never marked explored.
					if(c != start)
					{
						MarkExplored(c);
					}
					
				}

			} while( toSearch.Count > 0 && toSearch.Peek().Priority - curPriority < 0.001);
		
		}
		else state = State.DONE;
	}
	
	public override void SwitchToFast()
	{
		if(state == State.SLOW_SEARCHING)
		{
			// Earlier queues are served first and none feeds an earlier one, so this order empties
			// all four into toSearch.
			while(toUpdateColor.Count > 0)
			{
				SmallStep();
			}
			
			while(toHighlight.Count > 0)
			{
				SmallStep();
			}
			
			while(toUpdateDrawing.Count > 0)
			{
				SmallStep();
			}
			
			while(toComputeDistance.Count > 0)
			{
				SmallStep();
			}
			
			state = State.SEARCHING;
			rot = 0;
			
			foreach(SquareCell c in writtenRotated)
			{
				DrawDistance(c);
			}
		}
	}
	
	
	/// <summary>
	/// The cost of a step is the mean of the two weights, times sqrt(2) on a diagonal, e.g. weights
	/// 1 and 2 give 1.5 straight or about 2.12 diagonal.
	/// </summary>
	public static float getDistance(SquareCell source, SquareCell target)
	{
		if(source.z == target.z || source.x == target.x)
		{
			return (target.weight + source.weight)/2.0f;
		}
		else return Mathf.Sqrt(2)*(target.weight + source.weight)/2.0f;
		
	}
		 
	
}
