/*
 * Runs the editable grid and the scripted demos. While no search is running, holding the left
 * mouse button paints the clicked cell with the selected color and weight, keeping at most one
 * start and one destination. ButtonClicked first creates the chosen search from these two cells
 * and then advances it one step per call. Timeline clips call AnimatedEvent instead, which uses a
 * per-run counter to place the demo cells before stepping. The static colors and weights are
 * shared with SquareCell.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SquareGridEditor : MonoBehaviour
{
	public static Color obstacleColor = Color.black;
	public static Color freeColor = Color.white;
	public static Color pathColor = Color.yellow;
	public static Color exploredColor = Color.grey;
	public static Color startColor = Color.blue;
	public static Color destinationColor = Color.red;
	public static Color frontierColor = Color.green;
	public static Color recomputeColor = Color.magenta;
	public static Color slowColor = new Color(0, 1, 1);
	public static Color fastColor = new Color(1, 0.5f, 0.2f);
	public static Color fastFrontierColor = new Color(0.5f, 1, 0.5f);

	/// <summary>
	/// A cell's weight scales its cost: slow ground costs four times an empty cell and fast ground
	/// a third, so three fast cells cost the same as one empty cell.
	/// </summary>
	public static float emptyWeight = 1.0f;
	public static float slowWeight = 4.0f;
	public static float fastWeight = 1.0f/3.0f;

	private SquareGrid squareGrid;
	private Color activeColor;
	private float activeWeight;

	private SquareCell startCell;
	private SquareCell destinationCell;

	private bool computing;
	private AlgorithmBaseClass algorithm;

	private Animation anim;
	private Animation cameraAnim;
	private PlayableDirector timeline;

	public enum AlgorithmType : byte
	{
		BFS,
		DIJKSTRA,
		ASTAR,
		NONE
	}

	public AlgorithmType algorithmType = AlgorithmType.NONE;
	/// <summary>
	/// Counts demo events in the current run; ResetGrid sets it back to zero so the next demo
	/// places its cells again.
	/// </summary>
	private int animationEventsExecuted;

	private GameObject obstacles;

	private void Awake()
	{
		timeline = GetComponent<PlayableDirector>();

		squareGrid = GetComponent<SquareGrid>();
		SelectColor(0);

		startCell = null;
		destinationCell = null;

		algorithm = null;
		computing = false;
		obstacles = GameObject.FindWithTag("ToRemove");
	}

	private void Update()
	{
		// Painting is blocked while a search runs, so the grid stays fixed under it.
		if (Input.GetMouseButton(0) && !computing)
		{
			HandleInput();
		}
	}

	private void HandleInput()
	{
		Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if (Physics.Raycast(inputRay, out hit))
		{
			SquareCell cell = squareGrid.GetCell(hit.point);

			// Obstacles and endpoints are never repainted here. An endpoint moves only when a new
			// one is placed, and obstacles stay until the grid is reset.
			if (cell != null && cell.IsFree() && !cell.IsStart() && !cell.IsDestination())
			{
				squareGrid.ColorCell(cell, activeColor);
				cell.weight = activeWeight;

				if(activeColor == startColor)
				{
					// The previous start is repainted free, so at most one start exists; the
					// destination branch below works the same way.
					if(startCell != null && startCell != cell)
					{
						squareGrid.ColorCell(startCell, freeColor);
						startCell.weight = emptyWeight;
					}
					startCell = cell;
					startCell.weight = emptyWeight;
				}
				else if(activeColor == destinationColor)
				{
					if(destinationCell != null && destinationCell != cell)
					{
						squareGrid.ColorCell(destinationCell, freeColor);
						destinationCell.weight = emptyWeight;
					}
					destinationCell = cell;
					destinationCell.weight = emptyWeight;
				}
			}
		}
	}

	public void ResetGrid()
	{
        	squareGrid.ResetGrid();
		startCell = null;
		destinationCell = null;
		algorithm = null;
		computing = false;
		animationEventsExecuted = 0;
		riverInd = 0;
	}

	public void AnimationClicked()
	{
		timeline.Play();
	}

	public void ButtonClicked()
	{
		// A press during a search switches it to fast mode before stepping.
		if (computing)
		{
			algorithm.SwitchToFast();
		}

		StepAlgorithm();
	}

	private void StepAlgorithm()
	{
		if (!computing)
		{
			// Without both endpoints nothing happens, and computing stays false.
			if (startCell != null && destinationCell != null)
			{
				switch (algorithmType)
				{
					case AlgorithmType.BFS:
						computing = true;
						// Creating the search is the whole of this call; stepping begins on the
						// next call.
						algorithm = new BFS(startCell, destinationCell, squareGrid, AlgorithmBaseClass.State.SLOW_SEARCHING);
						
						break;
					case AlgorithmType.DIJKSTRA:
						computing = true;
						algorithm = new Dijkstra(startCell, destinationCell, squareGrid, AlgorithmBaseClass.State.SLOW_SEARCHING);
						break;
					case AlgorithmType.ASTAR:
						computing = true;	
						algorithm = new Astar(startCell, destinationCell, squareGrid, AlgorithmBaseClass.State.SLOW_SEARCHING);
						break;
					case AlgorithmType.NONE:
						computing = false;
						Debug.Log("ERROR: No algorithm type set: Nothing will happen");
						break;
				}
			}
		}
		else
		{
			algorithm.Step();

			// Stopping the timeline ends the demo clips once the search is done.
			if (algorithm.IsDone())
			{
				timeline.Stop();
			}
		}
	}

	/// <summary>
	/// Index follows the tool order: 0 start, 1 destination, 2 obstacle, 3 slow, 4 fast, 5 free.
	/// Any other value keeps the current choice.
	/// </summary>
	public void SelectColor(int type)
	{
		switch (type)
		{
			case 0:
				activeColor = startColor;
				activeWeight = emptyWeight;
				break;
			case 1:
				activeColor = destinationColor;
				activeWeight = emptyWeight;
				break;
			case 2:
				activeColor = obstacleColor;
				activeWeight = float.PositiveInfinity;
				break;
			case 3:
				activeColor = slowColor;
				activeWeight = slowWeight;
				break;
			case 4:
				activeColor = fastColor;
				activeWeight = fastWeight;
				break;
			case 5:
				activeColor = freeColor;
				activeWeight = emptyWeight;
				break;
		}
	}

	/// <summary>
	/// Called once per timeline event; the handler for the selected algorithm uses the event count
	/// to place a demo cell or step the search.
	/// </summary>
	public void AnimatedEvent(bool fast)
	{
		if (fast)
		{
			algorithm.SwitchToFast();
		}

		switch (algorithmType)
		{
			case AlgorithmType.BFS:
				AnimatedEventBFS();
				break;
			case AlgorithmType.DIJKSTRA:
				AnimatedEventDijkstra();
				break;
			case AlgorithmType.ASTAR:
				AnimatedEventAstar();
				break;
			case AlgorithmType.NONE:
				Debug.Log("Can't start animation for none algorithm");
				break;
		}
	}

	private void AnimatedEventBFS()
	{
		// The post-increment reads the count and then raises it. Event 0 places the start, event 1
		// the destination, event 2 creates the search, and event 3 takes its first step.
		switch (animationEventsExecuted++)
		{
			case 0:
				AnimatedStart();
				break;
			case 1:
				AnimatedDestination();
				break;
			default:
				StepAlgorithm();
				break;
		}
	}

	private void AnimatedEventDijkstra()
	{
		switch (animationEventsExecuted++)
		{
			case 0:
				// Undoing the increment holds the count at 0 while river cells are painted;
				// AnimatedRiver raises it after the last river cell, so the start comes next.
				animationEventsExecuted--;
				AnimatedRiver();
				break;
			case 1:
				AnimatedStart();
				break;
			case 2:
				AnimatedDestination();
				break;
			default:
				StepAlgorithm();
				break;
		}
	}

	private void AnimatedEventAstar()
	{
		switch (animationEventsExecuted++)
		{
			case 0:
				AnimatedStart();
				break;
			case 1:
				AnimatedDestination();
				break;
			default:
				StepAlgorithm();
				break;
		}
	}

	private int riverInd;

	private void AnimatedRiver()
	{
		// The check runs before painting, so the event that paints index Length-1 also advances
		// the counter. With 5 river cells, events 0 to 4 paint indices 0 to 4, and the next event
		// places the start.
		if(riverInd >= Dijkstra.defaultRiver.Length - 1)
		{
			animationEventsExecuted++;
		}
		SquareCell cell = squareGrid.GetCell(Dijkstra.defaultRiver[riverInd].x, Dijkstra.defaultRiver[riverInd].y);
		squareGrid.ColorCell(cell, slowColor);
		cell.weight = slowWeight;
		riverInd++;
	}

	private void AnimatedStart()
	{
		Debug.Log("Anim start");
		
		// Demo endpoints are fixed coordinates, and only their color is set here.
		startCell = squareGrid.GetCell(7, 9);
		squareGrid.ColorCell(startCell, startColor);
	}

	private void AnimatedDestination()
	{
		Debug.Log("Anim destination");

		switch (algorithmType)
		{
			case AlgorithmType.BFS:
                		destinationCell = squareGrid.GetCell(17, 17);
				break;
			case AlgorithmType.DIJKSTRA:
				// Dijkstra's demo uses a different destination from the other two.
				destinationCell = squareGrid.GetCell(17, 9);
				break;
			case AlgorithmType.ASTAR:
				destinationCell = squareGrid.GetCell(17, 17);
				break;
			default:
             			destinationCell = squareGrid.GetCell(17, 17);
				break;
		}


		squareGrid.ColorCell(destinationCell, destinationColor);
	}
	
	/// <summary>
	/// Switches the static heuristic between Manhattan and Euclidean, only while A* is selected.
	/// Because the setting is static, it lasts across runs.
	/// </summary>
	public void changeHeuristics()
	{
		if(algorithmType == AlgorithmType.ASTAR)
		{
			if(Astar.heuristicsType == Astar.HeuristicsType.MANHATTAN)
			{
				Astar.heuristicsType = Astar.HeuristicsType.EUCLIDEAN;
			}
			else
			{
				Astar.heuristicsType = Astar.HeuristicsType.MANHATTAN;
			}
		}
	}

	private void Nothing()
	{

	}

	public void TriggerObstacles()
	{
		// The grid is reset together with the toggle, which clears the endpoints and any running
		// search.
		obstacles.SetActive(!obstacles.active);
		ResetGrid();
	}
}
