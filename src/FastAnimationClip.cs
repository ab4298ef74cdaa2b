/*
 * Timeline clip that creates a fresh FastAnimationBehaviour each time the graph is built. The
 * behaviour is bound to the SquareGridEditor on the timeline's owner, so each clip fires one demo
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

// A PlayableAsset is a scriptable object that defines a modifiable part of a timeline.
[Serializable]
public class FastAnimationClip : PlayableAsset, ITimelineClipAsset
{

	public FastAnimationBehaviour template;
	
	// Factory method that generates a playable based on this asset
	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		template = new FastAnimationBehaviour();
		// If the owner has no SquareGridEditor, the behaviour only logs and does nothing else.
		template.SetEditor(owner.GetComponent<SquareGridEditor>());

		return ScriptPlayable<FastAnimationBehaviour>.Create(graph, template);
	}

	public ClipCaps clipCaps
	{
		get { return ClipCaps.None; }
	}
}
