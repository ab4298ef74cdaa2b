/*
 * Timeline behaviour that calls AnimatedEvent(false) on the attached grid editor once per
 * playable, on the first frame processed.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;


[Serializable]
public class AnimationTriggerBehaviour : PlayableBehaviour
{

    SquareGridEditor to_animate;
    bool began;


    public void SetEditor(SquareGridEditor editor)
    {
        to_animate = editor;
    }

    public override void OnPlayableCreate(Playable playable)
    {
        // Cleared for each new playable, so each playable fires once.
        began = false;
        
    }
    
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        // The flag limits the call to the first processed frame rather than every frame.
        if (!began)
        {
            began = true;
            if (to_animate)
            {
                to_animate.AnimatedEvent(false);
                Debug.Log(" CREATED");
            }
            else Debug.Log("NOT CREATED");
        }
    }

}
