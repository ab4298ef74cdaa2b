/*
 * Each frame the S key is held, moves the object one unit along its local forward axis.
 */
using UnityEngine;

public class ObjectMotion : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Input.GetKey(KeyCode.S))
		{
			transform.Translate(0, 0, 1.0f);
		}
	}
}
