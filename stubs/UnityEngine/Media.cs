/*
 * A stand-in for the Unity engine (not Unity's code): animation, sound, UI, video and scene loading,
 * with only the members that the game's scripts call. Nothing is drawn or heard.
 */
using System;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}

	public class Animation : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Texture : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}

namespace UnityEngine.Video
{
	/// <summary>Plays frameCount frames, one a frame, then raises loopPointReached.</summary>
	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public event EventHandler loopPointReached;

		public long frame;
		public ulong frameCount;
		public bool isPrepared { get; private set; }
		public bool isPlaying { get; private set; }
		public Texture texture { get; private set; }

		public void Prepare()
		{
			isPrepared = true;
			texture = new Texture();
		}

		public void Play() => isPlaying = true;

		public void Stop()
		{
			isPlaying = false;
			frame = 0;
		}

		void Update()
		{
			if (isPlaying && (ulong)++frame >= frameCount)
			{
				loopPointReached?.Invoke(this);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are not loaded: the one the game asks for is printed.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Console.WriteLine("Loading scene " + sceneName);
	}
}
