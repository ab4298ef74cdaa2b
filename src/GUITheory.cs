/*
 * A component whose Start, Update and ShowTheory methods contain no statements.
 */
using UnityEngine;


public class GUITheory : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void ShowTheory()
	{

	}
}
