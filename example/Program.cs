/*
 * The start. In Unity the engine loads a scene and calls the scripts; here Build lays out the one
 * scene in code, wakes it and runs its first frame, and each line of standard input is a command
 * (see README.md) that sets the input of a frame, presses a UI button, runs frames or shows the grid.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program
{
	public static void Main(string[] args)
	{
		Build(args.Length > 0 ? args[0] : "BFS_Scene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Command(line));
		}
	}

	/// <summary>
	/// Lays out the scene in place of whatever was there; the scene's name picks the algorithm.
	/// </summary>
	public static void Build(string sceneName)
	{
		foreach (GameObject old in PlayerLoop.objects.ToArray())
		{
			UnityEngine.Object.DestroyImmediate(old);
		}

		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(100, 100, 100);
		camera.AddComponent<Camera>();
		new GameObject("Obstacles") { tag = "ToRemove" };

		GameObject grid = new GameObject("Grid");
		grid.AddComponent<SquareMesh>();
		grid.AddComponent<SquareGrid>();
		TrackAsset track = new AnimationTriggerTrack();
		for (int i = 0; i < 360; i++)
		{
			track.clips.Add(i < 60 ? new AnimationTriggerClip() : new FastAnimationClip());
		}
		grid.AddComponent<PlayableDirector>().playableAsset = track;
		grid.AddComponent<SquareGridEditor>().algorithmType = sceneName switch
		{
			"BFS_Scene" => SquareGridEditor.AlgorithmType.BFS,
			"DijkstraScene" => SquareGridEditor.AlgorithmType.DIJKSTRA,
			"AStarScene" => SquareGridEditor.AlgorithmType.ASTAR,
			_ => SquareGridEditor.AlgorithmType.NONE
		};

		GameObject menu = new GameObject("Menu");
		menu.AddComponent<UIManager>().stateManager = menu.AddComponent<StateManager>();

		GameObject video = new GameObject("Video");
		VideoPlayer videoPlayer = video.AddComponent<VideoPlayer>();
		videoPlayer.frameCount = 3;
		StreamVideo streamVideo = video.AddComponent<StreamVideo>();
		streamVideo.videoPlayer = videoPlayer;
		streamVideo.audioSource = video.AddComponent<AudioSource>();
		streamVideo.rawImage = video.AddComponent<RawImage>();
		EndVideo endVideo = video.AddComponent<EndVideo>();
		endVideo.videoPlayer = videoPlayer;
		endVideo.gameMenu = new GameObject("GameMenu");
		endVideo.gameMenu.SetActive(false);
		endVideo.skipButton = new GameObject("SkipButton");

		GameObject theoryPanel = new GameObject("TheoryPanel");
		theoryPanel.SetActive(false);
		new GameObject("TheoryButton").AddComponent<AbleDisable>().myobject = theoryPanel;
		new GameObject("Cube").AddComponent<cubeAnimator>();
		new GameObject("Mover").AddComponent<ObjectMotion>();

		GameObject planner = new GameObject("Planner");
		planner.transform.position = new Vector3(300, 0, 0);
		AStarGrid aStarGrid = planner.AddComponent<AStarGrid>();
		aStarGrid.gridWorldSize = new Vector2(60, 40);
		aStarGrid.nodeRadius = 5;
		aStarGrid.unwalkableMask = 1 << 8;
		planner.AddComponent<PathPlanner>();
		GameObject wall = new GameObject("Wall") { layer = 8 };
		wall.transform.SetParent(planner.transform, false);
		wall.transform.localPosition = new Vector3(-5, 0, -5);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 10, 28);

		PlayerLoop.Frame();
	}

	public static GameObject Find(string name)
	{
		return PlayerLoop.objects.First(o => o.name == name);
	}

	/// <summary>
	/// Runs one command and returns what it shows; all but show run one frame, or N.
	/// </summary>
	public static string Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Action input = () => { };
		int frames = 1;

		switch (words.FirstOrDefault())
		{
			case "click":
				input = () =>
				{
					Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
					Input.HoldMouseButton(0);
				};
				break;
			case "key":
				input = () =>
				{
					Input.Hold(Enum.Parse<KeyCode>(words[1], true));
					Input.Release(Enum.Parse<KeyCode>(words[1], true));
				};
				break;
			case "hold":
				input = () => Input.Hold(Enum.Parse<KeyCode>(words[1], true));
				frames = words.Length > 2 ? int.Parse(words[2]) : 1;
				break;
			case "button":
				// What a UI button does: the public method of the object's component that has it, the
				// last added where several have it (the grid's editor before the grid itself).
				Component target = Find(words[1]).GetComponents<Component>().Last(c => c.GetType().GetMethod(words[2]) != null);
				target.GetType().GetMethod(words[2]).Invoke(target, BindingFlags.DoNotWrapExceptions, null, words.Skip(3).Select(a => (object)int.Parse(a)).ToArray(), null);
				break;
			case "frames":
				frames = int.Parse(words[1]);
				break;
			case "show":
				return Show();
			default:
				return "commands: click X Z, key NAME, hold NAME [N], button OBJECT METHOD [ARG], frames N, show\n";
		}

		for (int i = 0; i < frames; i++)
		{
			input();
			PlayerLoop.Frame();
		}
		return "";
	}

	static readonly (Color color, char letter)[] letters =
	{
		(SquareGridEditor.freeColor, '.'), (SquareGridEditor.obstacleColor, '#'), (SquareGridEditor.startColor, 'S'),
		(SquareGridEditor.destinationColor, 'D'), (SquareGridEditor.slowColor, '~'), (SquareGridEditor.fastColor, 'f'),
		(SquareGridEditor.frontierColor, '+'), (SquareGridEditor.frontierColor / 2.0f, '='), (SquareGridEditor.fastFrontierColor, '^'),
		(SquareGridEditor.exploredColor, 'o'), (SquareGridEditor.exploredColor / 2.0f, 'O'), (SquareGridEditor.exploredColor * 1.5f, 'e'),
		(SquareGridEditor.pathColor, '*'), (SquareGridEditor.recomputeColor, '!')
	};

	/// <summary>
	/// The grid as the camera sees it, top row first: a letter a cell from the mesh's colour, then
	/// the row's labels; then a line for each root object.
	/// </summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		GameObject grid = Find("Grid");
		SquareGrid squareGrid = grid.GetComponent<SquareGrid>();
		Color[] colors = grid.GetComponent<MeshFilter>().mesh.colors;

		for (int z = squareGrid.height - 1; z >= 0; z--)
		{
			string[] labels = new string[squareGrid.width];
			for (int x = 0; x < squareGrid.width; x++)
			{
				Color color = colors[(z * squareGrid.width + x) * 6];
				text.Append(letters.Where(l => l.color == color).Select(l => l.letter).DefaultIfEmpty('?').First());
				string label = squareGrid.GetCell(x, z).label.text;
				labels[x] = label == "" ? "-" : label;
			}
			text.Append("  ").AppendLine(string.Join(" ", labels));
		}
		foreach (GameObject o in PlayerLoop.objects.Where(o => o.transform.parent == null))
		{
			text.AppendLine(o.name + " " + (o.activeSelf ? "active " : "inactive ") + o.transform.position + " " + o.transform.rotation);
		}
		return text.ToString();
	}
}
