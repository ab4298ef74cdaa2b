/*
 * A stand-in for the Unity engine (not Unity's code): a timeline of one track whose clips the
 * director plays one a frame, with only the members that the game's scripts call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
	public struct PlayableGraph
	{
	}

	public struct FrameData
	{
	}

	public struct Playable
	{
		internal PlayableBehaviour behaviour;
	}

	public struct ScriptPlayable<T> where T : PlayableBehaviour
	{
		T behaviour;
		public static ScriptPlayable<T> Create(PlayableGraph graph, T template) => new ScriptPlayable<T> { behaviour = template };
		public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable { behaviour = playable.behaviour };
	}

	public class PlayableBehaviour
	{
		public virtual void OnPlayableCreate(Playable playable)
		{
		}

		public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
		{
		}
	}

	public abstract class PlayableAsset : ScriptableObject
	{
		public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
	}

	/// <summary>Play creates a playable for each clip; each frame the next one is processed, until they run out or Stop.</summary>
	public class PlayableDirector : Behaviour
	{
		public TrackAsset playableAsset;
		List<Playable> playables = new List<Playable>();
		int next;

		public void Play()
		{
			PlayableGraph graph = new PlayableGraph();
			playables = playableAsset.clips.Select(clip => clip.CreatePlayable(graph, gameObject)).ToList();
			playables.ForEach(p => p.behaviour.OnPlayableCreate(p));
			next = 0;
		}

		public void Stop() => playables.Clear();

		void Update()
		{
			if (next < playables.Count)
			{
				Playable playable = playables[next++];
				playable.behaviour.ProcessFrame(playable, new FrameData(), null);
			}
		}
	}
}

namespace UnityEngine.Timeline
{
	public interface ITimelineClipAsset
	{
		ClipCaps clipCaps { get; }
	}

	public enum ClipCaps
	{
		None
	}

	public class TrackAsset : ScriptableObject
	{
		public readonly List<Playables.PlayableAsset> clips = new List<Playables.PlayableAsset>();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TrackColorAttribute : Attribute
	{
		public TrackColorAttribute(float r, float g, float b)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class TrackClipTypeAttribute : Attribute
	{
		public TrackClipTypeAttribute(Type clipClass)
		{
		}
	}
}
