/*
 * Owns the cells of the painted grid: width by height cells of cellDimension units, each a child
 * object with a SquareCell and a Text label, kept as cells[z, x]. Their colours are drawn by the
 * sibling SquareMesh, which Start triangulates once that mesh has run its own Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SquareGrid : MonoBehaviour
{
	public int width = 20;
	public int height = 20;
	public int cellDimension = 10;

	private SquareCell[,] cells;
	private SquareMesh squareMesh;

	private void Awake()
	{
		cells = new SquareCell[height, width];

		for (int z = 0; z < height; z++)
		{
			for (int x = 0; x < width; x++)
			{
				SquareCell cell = cells[z, x] = new GameObject("Cell " + x + "," + z).AddComponent<SquareCell>();
				cell.transform.SetParent(transform, false);
				cell.transform.localPosition = new Vector3(x * cellDimension, 0, z * cellDimension);
				cell.x = x;
				cell.z = z;
				cell.color = SquareGridEditor.freeColor;

				GameObject label = new GameObject("Label");
				label.transform.SetParent(cell.transform, false);
				cell.label = label.AddComponent<Text>();
			}
		}
	}

	private void Start()
	{
		squareMesh = GetComponent<SquareMesh>();
		squareMesh.Triangulate(cells, cellDimension);
	}

	public SquareCell GetCell(int x, int z)
	{
		return cells[z, x];
	}

	/// <summary>
	/// The cell under a world point, or null outside the grid.
	/// </summary>
	public SquareCell GetCell(Vector3 position)
	{
		position = transform.InverseTransformPoint(position);
		int x = Mathf.FloorToInt(position.x / cellDimension);
		int z = Mathf.FloorToInt(position.z / cellDimension);

		if (x < 0 || x >= width || z < 0 || z >= height)
		{
			return null;
		}
		return cells[z, x];
	}

	public void ColorCell(SquareCell cell, Color color)
	{
		cell.color = color;
		// The mesh holds the cells' quads in the same row order as cells.
		squareMesh.ChangeColor(cell.z * width + cell.x, color);
	}

	public void ResetGrid()
	{
		foreach (SquareCell cell in cells)
		{
			cell.color = SquareGridEditor.freeColor;
			cell.weight = SquareGridEditor.emptyWeight;
			cell.label.text = "";
		}
		squareMesh.ColorAll(SquareGridEditor.freeColor, width * height);
	}
}
