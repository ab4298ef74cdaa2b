/*
 * Runs A* over an eight-way grid in one of two modes: a slow visual walk with one colour or label
 * change per SmallStep, or fast steps that expand one cell per ComputeNextFrontier call. Cells go
 * into a priority queue keyed by cost so far plus an estimate to end. Duplicate entries are
 * allowed, and the visited array drops the stale ones. BuildPath walks the parents back from end,
 * and SwitchToFast empties the slow pipeline so the mode can change partway.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;




public class Astar : AlgorithmBaseClass 
{
	
	/// <summary>
	/// Eight offsets, orthogonal and diagonal. A diagonal is kept whether or not the cells beside
	/// it are free.
	/// </summary>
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

    public enum HeuristicsType : byte { EUCLIDEAN = 0, MANHATTAN };
	/// <summary>
	/// Static, so one choice applies to every instance and is read on each heuristic call.
	/// </summary>
	public static HeuristicsType heuristicsType =  HeuristicsType.EUCLIDEAN; 

	protected bool found;
	protected int frontierElements;
	protected bool increaseDist;
	protected float heuristicsWeight;


	private PriorityQueue<SquareCell> toSearch;
	/// <summary>
	/// A cell whose cost dropped goes first to toUpdateColor, then to toUpdateDrawing, then back
	/// into toSearch.
	/// </summary>
	protected Queue<SquareCell> toUpdateColor;
	protected Queue<SquareCell> toUpdateDrawing;
	/// <summary>
	/// Labels drawn with the slow rotation; SwitchToFast redraws them upright.
	/// </summary>
	protected List<SquareCell> writtenRotated;
	/// <summary>
	/// Set when a cell is expanded, so later duplicate entries of it are skipped.
	/// </summary>
	private bool[,] visited;
	
	
	public Astar(SquareCell s, SquareCell e, SquareGrid g, State init_state)
		: base(s, e, g, init_state)
	{
		found = false;
        frontierElements = 1;
		increaseDist = true;
		heuristicsWeight = 1f;

		toSearch = new PriorityQueue<SquareCell>();
		toSearch.Enqueue(start);
		visited = new bool[grid.height, grid.width];
		System.Array.Clear(visited, 0, visited.Length);

		toUpdateDrawing = new Queue<SquareCell>();
		toUpdateColor = new Queue<SquareCell>();
		writtenRotated = new List<SquareCell>();

		// The base constructor drew start's label from costToDraw before it was set, so it is
		// zeroed and drawn again.
		start.costSoFar = 0f;
		start.costToDraw = 0f;
		DrawDistance(start);
		// Built once for every free cell. Walls appear in no list, so they are never reached.
		SetupNeighbourCells();

	}
	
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
			
			// Keeps only free, non-null cells inside the grid, e.g. at most three for a corner
			// cell.
			if(IsWithinBounds(possibleX, possibleY) && grid.GetCell(possibleX,possibleY) != null  && grid.GetCell(possibleX,possibleY).IsFree())
				list.Add(grid.GetCell(possibleX,possibleY));
		}
		return list;
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Each call does one visible action, taken from the first non-empty queue in this order:
	/// recolour, highlight, relabel, label a new cell, expand. A new neighbour goes highlight, then
	/// label, then toSearch. An improved one goes recolour, then relabel, then toSearch. So all
	/// visual steps of one expansion finish before the next cell is expanded.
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
				grid.ColorCell(c,SquareGridEditor.frontierColor);
			toComputeDistance.Enqueue(c);	
		}
		else if( toUpdateDrawing.Count > 0)
		{

			SquareCell c = toUpdateDrawing.Dequeue();
			Debug.Log("Updating Distance (" + c.x + "," + c.z+ ")");
			if(c != end)
				grid.ColorCell(c,SquareGridEditor.frontierColor);
			DrawDistance(c);
			// The priority is cost so far plus the heuristic, the same value the label shows.
			c.Priority = c.costToDraw;
			writtenRotated.Add(c);
			toSearch.Enqueue(c);
			
		}
		else if( toComputeDistance.Count > 0 )
		{
		
			SquareCell c = toComputeDistance.Dequeue();
			Debug.Log("Computing Distance (" + c.x + "," + c.z+ ")");

			DrawDistance(c);
			writtenRotated.Add(c);
			c.Priority = c.costToDraw;
			toSearch.Enqueue(c);
		}

		else if(toSearch.Count > 0)
		{

			Debug.Log("VISITING SOMETHING");
			SquareCell c = toSearch.Dequeue();
			Debug.Log("toSearch (" + c.x + "," + c.z + ")");

			// A stale duplicate would leave this step empty, so the next action runs at once.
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

					float currDist = GetDistance(c,neigh); //dist from current cell to neighbour
					float myCost = currDist + c.costSoFar;
					float heurCost = GetHeuristics(neigh); //heuristic cost
					float newCostToDraw = myCost + heurCost;

					
					if(parent[neigh.z,neigh.x] == null) //not discovered yet, highlight
					{
						toHighlight.Enqueue(neigh);
						parent[neigh.z,neigh.x] = c;
                        neigh.costSoFar = myCost;
						neigh.costToDraw = newCostToDraw;
					}
					else if(neigh.costToDraw - newCostToDraw > 0.001)
					{
                   
                        toUpdateColor.Enqueue(neigh);
						parent[neigh.z,neigh.x] = c;
                        neigh.costSoFar = myCost;
                        neigh.costToDraw = newCostToDraw;
                    }
				}
			}
			
			// Start is never recoloured, so the next action runs in the same call to keep the step
			// visible.
			if(c != start)
			{
				grid.ColorCell(c,SquareGridEditor.exploredColor);
			}
			else
			{
				SmallStep();
			}
		}
		else state = State.DONE;
	}
	
	
	
	public override void BuildPath()
	{
		// Walks from end's parent back to start, colouring every cell in between, e.g. for
		// start-a-b-end it colours b, then a.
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

		// An empty queue before end is found sets DONE, meaning there is no path.
		if(toSearch.Count > 0)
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

						float currDist = GetDistance(c,neigh); //dist from current cell to neighbour
						float myCost = currDist + c.costSoFar;
						
						// Takes a neighbour that is new or reached more cheaply by more than
						// 0.001. The new queue entry sits beside any older one, which visited
						// later drops.
						if(parent[neigh.z,neigh.x] == null || neigh.costSoFar - myCost > 0.001)
						{
							
							
							parent[neigh.z,neigh.x] = c;
							neigh.costSoFar = myCost;
							neigh.costToDraw = myCost + GetHeuristics(neigh);
							Debug.Log("COST (" + neigh.x + "," + neigh.z + "): " + myCost);
                            
							DrawDistance(neigh);
                            
							neigh.Priority = neigh.costToDraw;
							
							toSearch.Enqueue(neigh);
							
						
							// The continue comes before the frontier colouring, so end keeps its own
							// colour; the search stops when end is dequeued.
							if(neigh == end)
							{
								continue;
							}
                        
							grid.ColorCell(neigh,SquareGridEditor.frontierColor);
						
						}
					}
				}
				

				
				if(c != start && c != end)
				{
					grid.ColorCell(c,SquareGridEditor.exploredColor);
				}

			}

		}
		else state = State.DONE;
	}

	public void ComputeNextCell()
	{

    }

	public override void SwitchToFast()
	{
		if(state == State.SLOW_SEARCHING)
		{
			// SmallStep serves earlier queues first, and none of these branches feeds an earlier
			// queue. Draining in this order empties all four and leaves every pending cell in
			// toSearch.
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
            // Start is not in writtenRotated, so it is redrawn on its own.
            DrawDistance(start);
        }
    }

    public static float GetDistance(SquareCell source, SquareCell target)
    {

        return Dijkstra.getDistance(source, target);

    }


	/// <summary>
	/// Estimate from cell to end in cell units, times heuristicsWeight, e.g. an offset of (3,4)
	/// gives 5 Euclidean or 7 Manhattan.
	/// </summary>
	public float GetHeuristics(SquareCell cell)
	{
		float toReturn = 0.0f;
		
		float dx = cell.x - end.x;
		float dz = cell.z - end.z;

		switch(heuristicsType)
		{
			case HeuristicsType.EUCLIDEAN:
				toReturn = (float)Math.Sqrt(dx*dx + dz*dz);
				break;
			case HeuristicsType.MANHATTAN:
				toReturn = Mathf.Abs(dx) + Mathf.Abs(dz);
				break;
		}
		return toReturn * heuristicsWeight;
	}

}
