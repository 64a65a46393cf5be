/*
 * Plays the first run end to end: the shop's lesson, the tutorial game steered frame by frame
 * until heavybikeGame is left, and the return to the normal shop, plus a check that walkers move
 * during the tutorial. The driving loop reads the tutorial step from tilt and the pause from
 * demoMode, and records each change together with the screen drawn at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The first run: the shop teaches next, play and endless, then "heavybikeGame" at show 0
/// walks the player through the game.</summary>
public class TutorialTests : GameTest
{
	[Fact]
	public void FirstRunGoesFromAFreshStartThroughTheTutorialToTheNormalShop()
	{
		Start("bikeSelectLevel 2");
		Frames(2);
		Touch(1152, 352); Frames(2);
		Touch(1158.4f, 675.5f); Frames(2);
		Touch(1017.6f, 359.7f); Frames(8);
		Assert.Equal("level: heavybikeGame", output.Last(l => l.StartsWith("level")));
		translate steps = Find("Player parent").GetComponent<translate>();
		var seen = new List<string>();
		var screens = new Dictionary<int, string[]>();
		// Each pass logs the step once per change with a copy of the screen, sets the tilt, then
		// taps the control that step waits for or steps one frame, and stops once another level
		// loads.
		Until(() =>
		{
			int t = steps.tilt;
			string step = t + (tutorialScript.demoMode == "play" ? "" : " paused");
			if (seen.LastOrDefault() != step) { seen.Add(step); screens[t] = Screen.ToArray(); }
			// At step 11 the tilt is 1 until startTilt is set; once the demo then pauses, the kick
			// button is tapped.
			bool kickReady = t == 11 && tutorialScript.startTilt && tutorialScript.demoMode != "play";
			Engine.Tilt(t == 11 && !tutorialScript.startTilt || t == 36 ? 1 : t == 12 ? -1 : 0);
			if (kickReady) Touch(1190.4f, 630.4f);
			else if (t == 3) Touch(50, 324);
			else if (t == 17 && tutorialScript.demoMode != "play") Touch(89.6f, 630.4f);
			else if (t == 14) Touch(1222.4f, 60.8f);
			else if (t == 16) Touch(640, 395);
			else Engine.Frame();
			return Application.loadedLevelName != "heavybikeGame";
		}, 3000);
		// A step followed by its paused form means the demo stopped at that step before play went
		// on.
		Assert.Equal(new[] { "0", "4 paused", "4", "7", "6 paused", "6", "7", "11", "11 paused", "11", "3", "10", "12 paused", "12", "17 paused", "17", "13",
			"21", "22 paused", "22", "35", "36 paused", "36", "7", "14 paused", "16 paused" }, seen);
		Assert.Contains("texture stuntPickup 448 216 384 40.06", screens[4]);
		Assert.Contains(screens[11], s => s.StartsWith("texture kickOppo 448 216 384 67.08"));
		Assert.Contains("button kickstyle 1100.8 540.8 179.2 179.2", screens[11]);
		Assert.Contains("button punchstyle 0 540.8 179.2 179.2 disabled", screens[11]);
		Assert.Contains(screens[3], s => s.StartsWith("texture buyPower 320 216 640 35"));
		Assert.Contains(screens[12], s => s.StartsWith("texture tiltLeft 320 216 640 121.63"));
		Assert.Contains(screens[22], s => s.StartsWith("texture lifePickup"));
		Assert.Contains("button pauseStyle 1190.4 28.8 64 64", screens[14]);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		// The tutorial ends back in the shop with show 2 and cash 0.
		Assert.Equal(2, PlayerPrefs.GetInt("show"));
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));

		Frames(1);
		Assert.True(Shows("button endless 857.6 216 320 287.42 disabled"));
		Touch(108.8f, 675.5f);
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("show"));
		Assert.True(Shows("button nextBtn 1088 288 128 128"));
		Assert.False(Shows("texture hand"));
		Touch(1158.4f, 675.5f);
		Touch(1017.6f, 359.7f);
		// At show 1 the game runs without the tutorial: after 260 frames the step stays 0 and
		// punch is enabled.
		Frames(260);
		Assert.Equal(0, Find("Player parent").GetComponent<translate>().tilt);
		Assert.True(Shows("button punchstyle 0 540.8 179.2 179.2"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void WalkingThugsWalkWhileTheTutorialPlays()
	{
		// Bike 2 with its meshes and cash set starts heavybikeGame directly; the walker moves 0.6
		// units a frame, 30 over 50 frames, while the demo plays.
		Bike = 2;
		Start("heavybikeGame", ("bikerMesh", "bikerTex2"), ("bikeMesh", "bikeTex2"), ("cash", 1000));
		Transform walker = Find("walkingStraight1").transform;
		float z = walker.position.z;
		Frames(50);
		Assert.Equal(z + 50 * 0.6f, walker.position.z, 1);
		Assert.Equal("play", tutorialScript.demoMode);
	}
}
