/*
 * On the first frame its playable is processed, tells a SquareGridEditor to run one demo event in
 * fast mode. The began flag, cleared when the playable is created, limits this to one call per
 * playable.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
// A behaviour that is attached to a playable
[Serializable]
public class FastAnimationBehaviour : PlayableBehaviour
{
	SquareGridEditor to_animate;
	bool began;

	public void SetEditor(SquareGridEditor editor)
	{
		to_animate = editor;
	}
	
	public override void OnPlayableCreate (Playable playable)
	{
		began = false;
	}

	public override void ProcessFrame(Playable playable, FrameData info, object playerData)
	{
    	if (!began)
    	{
    		began = true;
    		if(to_animate)
    		{
	        	to_animate.AnimatedEvent(true);
	        	Debug.Log(" CREATED");
	   		}
	   		else
	   		{
	   			Debug.Log("NOT CREATED");
	   		}
    	}	
	}
}
