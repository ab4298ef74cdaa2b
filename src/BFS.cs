/*
 * Breadth-first search over the four orthogonal neighbours that labels each reached cell with its
 * layer number, kept in dist. Slow mode spreads a layer over many SmallStep calls, using
 * frontierElements and increaseDist to tell where a layer ends. Fast mode expands one whole layer
 * per ComputeNextFrontier call. Both modes record parents the same way, and BuildPath walks them
 * back from end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BFS : AlgorithmBaseClass {
	
	
	protected bool found;
	/// <summary>
	/// How many cells of the current slow-mode layer are still to be expanded. When it reaches
	/// zero, increaseDist is set for the next layer.
	/// </summary>
	protected int frontierElements;
	protected bool increaseDist;
	protected List<SquareCell> writtenRotated;




	/// <summary>
	/// First in, first out, so every cell of one layer comes before any cell of the next.
	/// </summary>
	protected Queue<SquareCell> toSearch;
	
	public BFS(SquareCell s, SquareCell e, SquareGrid g, State init_state)
		: base(s, e, g , init_state)
	{
		found = false;
        frontierElements = 1;
		increaseDist = true;
		toSearch = new Queue<SquareCell>();
		writtenRotated = new List<SquareCell>();
		toSearch.Enqueue(start);
	}
	
	
	
	public override void BuildPath()
	{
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
		
		
		int curCount = toSearch.Count;
		dist++;  //increase dist, the only time it's increased
		
		//current queue has this size. We process exactly those elements, 
		//after which the dist is increased
		while( curCount-- > 0 ) 
		{
			ComputeNextCell();
		}
	}
	
	
	/// <summary>
	/// Expands one cell. The bounds checks keep every GetCell call inside the grid.
	/// </summary>
	public void ComputeNextCell()
	{
		SquareCell cell = toSearch.Dequeue();
		
		if(cell != start)
		{
			grid.ColorCell(cell,SquareGridEditor.exploredColor);
		}
		
		if(cell.x > 0) 
		{	
			Visit(grid.GetCell(cell.x - 1,cell.z),cell);
		}
		if(cell.x < grid.width -1) 
		{	
			Visit(grid.GetCell(cell.x + 1,cell.z),cell);
		}
		if(cell.z > 0)
		{
			Visit(grid.GetCell(cell.x,cell.z - 1),cell);
		}
		if(cell.z < grid.height -1)
		{
			Visit(grid.GetCell(cell.x,cell.z + 1),cell);
		}
	}


    public override void SwitchToFast()
    {
        if (state == State.SLOW_SEARCHING)
        {
            while (toHighlight.Count > 0)
            {
                SmallStep();
            }

            while (toComputeDistance.Count > 0)
            {
                SmallStep();
            }

            state = State.SEARCHING;
            rot = 0;
            foreach (SquareCell c in writtenRotated)
            {
                DrawDistance(c);
            }

            // The rest of a partly expanded layer is expanded at its dist, so each fast step
            // starts with a whole layer.
            while (!increaseDist && frontierElements-- > 0)
            {
                ComputeNextCell();
            }
        }
    }
    
    
    /// <summary>
    /// Labels a newly reached free cell with the current layer. End is not queued but sets FOUND,
    /// and the rest of the layer is still expanded in the same call.
    /// </summary>
    void Visit(SquareCell c,SquareCell father)
	{
        if (c.IsFree() && parent[c.z, c.x] == null) //needs a non-wall cell
        {
            
            parent[c.z, c.x] = father;
            c.label.text = dist.ToString();

            if (c != end)
            {
                toSearch.Enqueue(c);
                grid.ColorCell(c, SquareGridEditor.frontierColor);
            }
            else
            {
                state = State.FOUND;
            }

        }
        
        
	}
	
	
	/// <summary>
	/// Serves highlight, then label, then expand. Every child is labelled with dist before the next
	/// cell is expanded, so each label shows the layer that found it.
	/// </summary>
	public override void SmallStep()
	{
		if(toHighlight.Count > 0)
		{
			
			SquareCell c = toHighlight.Dequeue();
			grid.ColorCell(c,SquareGridEditor.frontierColor);
			toComputeDistance.Enqueue(c);	
		}
		else if(toComputeDistance.Count > 0)
		{
			
			SquareCell c = toComputeDistance.Dequeue();
			
			c.costSoFar = dist;
			DrawDistance(c);
			writtenRotated.Add(c);
			toSearch.Enqueue(c);
		}
		else if(toSearch.Count > 0)
		{
			
			SquareCell c = toSearch.Dequeue();
			if(increaseDist)
			{
				increaseDist = false;
				dist++;
				// toHighlight is always empty when this branch runs, so the count is the cells
				// left in toSearch plus c, e.g. 1 for start alone.
				frontierElements = toHighlight.Count + toSearch.Count + 1;
				Debug.Log("Frontier elements = " + frontierElements);
			}
			AddNeighborsToHighlightingQueue(c);
			
			// Start keeps its colour, so the first highlight runs in the same call. The decrement
			// below still counts start.
			if(c != start)
				grid.ColorCell(c,SquareGridEditor.exploredColor);
			else
			{
				SmallStep();
			}
			if(--frontierElements == 0)
				increaseDist = true;
		}
		else state = State.DONE;
	}
	
	void EnqueueIfFree(SquareCell c, SquareCell p)
	{

		// Because a reached cell has a parent, each cell is queued once even when several
		// neighbours offer it.
		if(c.IsFree() 
		   && parent[c.z,c.x] == null
		   )
        {
            
			toHighlight.Enqueue(c);
			parent[c.z,c.x] = p;
				
			if(c == end)
			{
				state = State.FOUND;
			}
		}
	}
	
	
	void AddNeighborsToHighlightingQueue(SquareCell c)
	{
		if(c.x > 0) 
		{	
			EnqueueIfFree(grid.GetCell(c.x - 1,c.z),c);
		}
		if(c.x < grid.width -1) 
		{	
			EnqueueIfFree(grid.GetCell(c.x + 1,c.z),c);
		}
		if(c.z > 0)
		{
			EnqueueIfFree(grid.GetCell(c.x,c.z - 1),c);
		}
		if(c.z < grid.height -1)
		{
			EnqueueIfFree(grid.GetCell(c.x,c.z + 1),c);
		}
	}
}
