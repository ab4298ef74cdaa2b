/*
 * Runs a grid path search one Step call at a time, where the state decides whether a call does one
 * small visual step, one fast search step or the path trace. Subclasses fill the shared parent
 * array: a null entry marks a cell not yet reached, and start is its own parent. The highlight and
 * distance queues feed the slow visual pipeline. DrawDistance writes each cell's cost label,
 * turned by rot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class AlgorithmBaseClass {

	public enum State : byte { SLOW_SEARCHING = 0, SEARCHING, FOUND, DONE, ANIMATING };
	protected State state ;

	protected Queue<SquareCell> toComputeDistance;
	protected Queue<SquareCell> toHighlight;

	
	protected SquareGrid grid;
	protected SquareCell start, end;
	/// <summary>
	/// Indexed [z, x]. A null entry is the only marker that a cell has not been reached yet.
	/// </summary>
	protected SquareCell[,] parent;
	protected float dist;
	/// <summary>
	/// Z rotation of labels in degrees. Subclasses set it to 0 in SwitchToFast and redraw their
	/// labels upright.
	/// </summary>
	protected int rot;
		

	public AlgorithmBaseClass(SquareCell s, SquareCell e, SquareGrid g, State init_state = State.SLOW_SEARCHING)
	{
		state = init_state;
		if(state == State.SLOW_SEARCHING) //only slow search has to be rotated
			rot = -90;
		else rot = 0;
		start = s;
		end = e;
		grid = g;
		parent = new SquareCell[grid.height,grid.width];
		System.Array.Clear(parent,0,parent.Length);

		toComputeDistance = new Queue<SquareCell>();
		toHighlight = new Queue<SquareCell>();
	

		dist = 0;
		
		// Start being its own parent is what stops the BuildPath loops.
		parent[start.z,start.x] = start;
		
		start.costSoFar = 0f;
		DrawDistance(start);
	}
	
	
	public void Step()
	{
		// DONE and ANIMATING have no work here, so Step returns without change.
		switch(state)
		{
		case State.SLOW_SEARCHING:
			SmallStep();
			break;
		case State.SEARCHING:
			ComputeNextFrontier();
			break;
		case State.FOUND:
			BuildPath();
			break;
		case State.DONE:
			break;
		}
		
	}
	
	
	public bool IsDone()
	{
		return state == State.DONE;
	}
	

	public abstract void SmallStep();
	
	public abstract void ComputeNextFrontier();
	
	public abstract void BuildPath();

	public abstract void SwitchToFast();
	
	
	protected void MarkExplored(SquareCell c)
	{

        if (c != start)
        {
			// Weights are floats, so they are matched within 0.001. Slow cells get half the
			// explored colour and fast cells one and a half times it.
			if(Mathf.Abs(c.weight - SquareGridEditor.slowWeight) < 0.001f)
				grid.ColorCell(c,SquareGridEditor.exploredColor/2.0f); //SLOW CELLS
            else if(Mathf.Abs(c.weight - SquareGridEditor.fastWeight) < 0.001f)
                grid.ColorCell(c, SquareGridEditor.exploredColor*1.5f); //FAST CELLS
                             
            else grid.ColorCell(c, SquareGridEditor.exploredColor);
    }
    }
	
	protected void MarkToExplore(SquareCell c)
	{
        if (Mathf.Abs(c.weight - SquareGridEditor.slowWeight) < 0.001f)
            grid.ColorCell(c, SquareGridEditor.frontierColor / 2.0f); //SLOW CELLS
        else if (Mathf.Abs(c.weight - SquareGridEditor.fastWeight) < 0.001f)
            grid.ColorCell(c, SquareGridEditor.fastFrontierColor);
        else grid.ColorCell(c, SquareGridEditor.frontierColor);
	}

	
	
	protected void DrawDistance(SquareCell c)
	{
		// Resetting the angles first makes the rotation absolute, so a redraw with rot 0 undoes an
		// earlier -90.
		c.label.transform.localEulerAngles = Vector3.zero;
		c.label.transform.Rotate(0,0,rot);
		// GetType returns the runtime type, so this is true for an Astar even inside the base
		// constructor. Labels are rounded to one decimal, e.g. 2.8284 shows as 2.8.
		if(  GetType()  == typeof(Astar) )
        {
			Debug.Log("ASTAR");
			c.label.text = System.Math.Round(c.costToDraw,1).ToString();
        }
		else c.label.text = System.Math.Round(c.costSoFar,1).ToString();
	}

}
