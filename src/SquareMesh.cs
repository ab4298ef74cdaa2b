/*
 * Builds one mesh for the whole grid. Each cell becomes a colored quad inset by half a line width,
 * and black strips run along x between rows to form the grid lines. The same mesh is given to a
 * MeshCollider, so mouse raycasts hit it. Cell quads come first, six vertices each in loop order;
 * ChangeColor and ColorAll index colors by that layout, so Triangulate must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class SquareMesh : MonoBehaviour
{
	Mesh squareMesh;
	MeshCollider meshCollider;

	List<Vector3> vertices;
	List<int> triangles;
	List<Color> colors;

	private void Awake()
	{
		GetComponent<MeshFilter>().mesh = squareMesh = new Mesh();
		squareMesh.name = "Square Mesh";

		meshCollider = gameObject.AddComponent<MeshCollider>();
		
		vertices = new List<Vector3>();
		triangles = new List<int>();
		colors = new List<Color>();
	}
	
	public void Triangulate(SquareCell[,] cells, int cellDimension)
	{
		float height = 0.0f;
		float lineW = 0.2f;
		float off = lineW/2;
		// With cellDimension 10, each quad is 9.8 wide and starts 0.1 in from its cell's origin,
		// leaving a 0.2 gap between neighbouring quads.
		float offCut = cellDimension - lineW;

		squareMesh.Clear();
		vertices.Clear();
		triangles.Clear();
		colors.Clear();

		for(int i = 0; i < cells.GetLength(0); i++)
		{
			for(int j = 0; j < cells.GetLength(1); j++)
			{
				Triangulate(cells[i,j], offCut, off);
			}
		}

		Vector3 pos = cells[0, 0].transform.localPosition + Vector3.up * height - Vector3.right * off - Vector3.forward * off;
		// Line length is the column count times the cell size; with 20 columns of size 10, each
		// strip runs 200 units along x.
		int totalOffsetX = cellDimension*cells.GetLength(1);
		int totalOffsetZ = cellDimension* cells.GetLength(0);

		// The inclusive bound gives one more strip than there are rows. Each strip is two
		// triangles with six vertices of their own, all colored black.
		for(int i = 0; i <= cells.GetLength(0); i++)
		{
			int s = vertices.Count;
			Vector3 start = pos + Vector3.forward * i * cellDimension;

			vertices.Add(start);
			vertices.Add(start + Vector3.forward * lineW);
			vertices.Add(start + Vector3.right * totalOffsetX);

			triangles.Add(s++);
			triangles.Add(s++);
			triangles.Add(s++);

			vertices.Add(start + Vector3.right * totalOffsetX);
			vertices.Add(start + Vector3.forward * lineW);
			vertices.Add(start + Vector3.right * totalOffsetX + Vector3.forward * lineW);

			triangles.Add(s++);
			triangles.Add(s++);
			triangles.Add(s);

			for(int k = 0; k < 6; k++)
			{
				colors.Add(Color.black);
			}
		}
		

		squareMesh.vertices = vertices.ToArray();
		squareMesh.triangles = triangles.ToArray();
		squareMesh.colors = colors.ToArray();

		// Set after the geometry is assigned, so the collider matches the current triangles.
		meshCollider.sharedMesh = squareMesh;

		squareMesh.RecalculateNormals();
		squareMesh.RecalculateTangents();
	}

	private void Triangulate(SquareCell cell, float cellDimension, float offset)
	{
		// Vertices are never shared between cells, so each quad shows one flat color with no
		// blending across cells.
		Vector3 pos = cell.transform.localPosition + Vector3.forward * offset + Vector3.right * offset;
		AddTriangle(pos, pos + Vector3.forward * cellDimension, pos + Vector3.right * cellDimension);
		AddTriangle(pos + Vector3.right * cellDimension, pos + Vector3.forward * cellDimension, pos + Vector3.right * cellDimension + Vector3.forward * cellDimension);

		for(int k = 0; k < 6; k++)
		{
			colors.Add(cell.color);
		}
	}

	private void AddTriangle(Vector3 v1, Vector3 v2, Vector3 v3)
	{
		int count = vertices.Count;
		vertices.Add(v1);
		vertices.Add(v2);
		vertices.Add(v3);

		triangles.Add(count);
		triangles.Add(count + 1);
		triangles.Add(count + 2);
	}

    	public void ChangeColor(int ind, Color c)
    	{
        	// ind is the cell's position in Triangulate's loop: cell [i,j] has index i times
        	// GetLength(1) plus j.
        	for (int i = ind*6; i < ind*6 + 6; i++)
        	{
            		colors[i] = c;
        	}
        	// The whole color array is uploaded again, even when only one cell changed.
        	squareMesh.colors = colors.ToArray();
    	}

    	public void ColorAll(Color c, int nCells)
    	{
        	// Recolors only the first nCells quads, so the line strips after them stay black.
        	for (int i = 0; i < nCells*6; i++)
        	{
            		colors[i] = c;
        	}
        	squareMesh.colors = colors.ToArray();
    	}
}
