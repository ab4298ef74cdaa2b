/*
 * Grid cell whose role comes from its color, compared against SquareGridEditor's static colors. It
 * carries search state such as costSoFar and Priority. CompareTo orders cells by Priority, so a
 * PriorityQueue of cells returns the lowest first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SquareCell : MonoBehaviour, IComparable<SquareCell>
{
	public int x;
	public int z;

	public Color color;
	public Text label;

	public float costSoFar = float.PositiveInfinity;
	public float costToDraw = float.PositiveInfinity;

	/// <summary>
	/// The editor overwrites this default: infinity for obstacles, and the slow or fast weights for
	/// those grounds.
	/// </summary>
	public float weight = SquareGridEditor.emptyWeight;

	public List<SquareCell> Neighbors { get; set; }
	public float Priority { get; set; }

	public bool IsFree()
	{
		return color != SquareGridEditor.obstacleColor;
	}

	public bool IsStart()
	{
		return color == SquareGridEditor.startColor;
	}

	public bool IsDestination()
	{
		return color == SquareGridEditor.destinationColor;
	}

	public int CompareTo(SquareCell other)
	{
		if (Priority < other.Priority)
		{
			return -1;
		}
		else if(Priority > other.Priority)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
}
