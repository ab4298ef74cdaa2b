/*
 * The menus, the intro video, the show/hide button and the keyboard movers, on the example's own
 * scene: keys through the player loop, public methods as button presses.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Collects everything written to the console so that Scenes() can read back which scenes were
	/// loaded.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public MenuTests()
	{
		// Redirecting output must come before Build, or the scene-loading messages printed during
		// setup would not be captured.
		Console.SetOut(output);
		Program.Build("BFS_Scene");
	}

	/// <summary>
	/// Keeps the captured lines that begin with "Loading scene " and strips that 14-character
	/// prefix, e.g. "Loading scene GameScene" gives "GameScene", in load order.
	/// </summary>
	string[] Scenes() => output.ToString().Split('\n').Where(l => l.StartsWith("Loading scene ")).Select(l => l[14..].Trim()).ToArray();

	[Fact]
	public void SpaceMovesThroughTheMenuStatesAndASecondManagerIsDestroyed()
	{
		GameObject second = new GameObject("Menu2");
		second.AddComponent<StateManager>();
		// Unity's bool conversion is false for a destroyed object, so this passes only if adding a
		// second StateManager destroyed its own GameObject.
		Assert.False(second);

		// Starting from zero means the next check proves that space set the time scale to 1,
		// rather than 1 just being the default.
		Time.timeScale = 0;
		GridTests.Do("key space");
		Assert.Equal(1, Time.timeScale);
		GridTests.Do("key space", "key space");
		// Three space presses give three loads, so each state hands on to the next scene in this
		// order.
		Assert.Equal(new[] { "TheoryScene", "GameScene", "BeginningScene" }, Scenes());
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndHandOnTheirStates()
	{
		GridTests.Do("button Menu AstarButton", "key space", "button Menu DijkstraButton", "key space",
			"button Menu BFSButton", "key space", "button Menu MainMenuButton", "key space");
		// Each button's scene is followed by the scene its space press leads to.
		Assert.Equal(new[] { "AStarScene", "BeginningScene", "DijkstraScene", "BeginningScene",
			"BFS_Scene", "BeginningScene", "MainMenuScene", "TheoryScene" }, Scenes());
	}

	[Fact]
	public void IntroVideoPlaysOnTheImageWithItsSoundThenShowsTheGameMenu()
	{
		GameObject video = Program.Find("Video");
		VideoPlayer videoPlayer = video.GetComponent<VideoPlayer>();
		Assert.True(videoPlayer.isPlaying);
		Assert.True(video.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(video.GetComponent<RawImage>().texture);
		Assert.Same(videoPlayer.texture, video.GetComponent<RawImage>().texture);
		Assert.Contains("GameMenu inactive", Program.Show());

		GridTests.Do("frames 2");
		Assert.False(videoPlayer.isPlaying);
		Assert.Contains("GameMenu active", Program.Show());
		Assert.Contains("SkipButton inactive", Program.Show());
	}

	[Fact]
	public void TheoryButtonShowsAndHidesThePanel()
	{
		GridTests.Do("button TheoryButton Enable");
		Assert.Contains("TheoryPanel active", Program.Show());
		GridTests.Do("button TheoryButton Enable");
		Assert.Contains("TheoryPanel inactive", Program.Show());
	}

	[Fact]
	public void CubeAndMoverMoveOnTheirKeys()
	{
		// A quarter turn about up points the cube's z along x; the flip about its x turns it back.
		GridTests.Do("hold x 3", "hold z 2");
		Vector3 cube = Program.Find("Cube").transform.position;
		// The last argument is decimal precision, so positions are compared to three places.
		Assert.Equal(2f, cube.x, 3);
		Assert.Equal(0f, cube.z, 3);
		GridTests.Do("hold y", "hold z");
		Assert.Equal(1f, Program.Find("Cube").transform.position.x, 3);

		GridTests.Do("hold s 2");
		Assert.Contains("Mover active (0.00, 0.00, 2.00)", Program.Show());
	}
}
