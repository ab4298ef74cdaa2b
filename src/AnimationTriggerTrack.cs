/*
 * Timeline track, tinted red, that holds AnimationTriggerClip and FastAnimationClip clips.
 */
using UnityEngine;
using UnityEngine.Timeline;

[TrackColor(0.9716981f, 0.4145757f, 0.3529281f)]
[TrackClipType(typeof(AnimationTriggerClip))]
[TrackClipType(typeof(FastAnimationClip))]
public class AnimationTriggerTrack : TrackAsset
{

}
