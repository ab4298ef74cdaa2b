/*
 * Timeline clip that builds a fresh AnimationTriggerBehaviour for each playable and hands it the
 * SquareGridEditor on the owner object. GetComponent gives null if there is none, and the
 * behaviour checks for that.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class AnimationTriggerClip : PlayableAsset, ITimelineClipAsset
{
    public AnimationTriggerBehaviour template;

    /// <summary>
    /// No clip capabilities, so Timeline offers no blending, looping or speed change for these
    /// clips.
    /// </summary>
    public ClipCaps clipCaps { get {return ClipCaps.None; } }


    /* CreatePlayable: called automatically */
    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        template = new AnimationTriggerBehaviour();
        template.SetEditor(owner.GetComponent<SquareGridEditor>());
        return ScriptPlayable<AnimationTriggerBehaviour>.Create(graph, template);
    }
}
