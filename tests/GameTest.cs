using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and its own PlayerPrefs file, and plays the
/// host's scenes as a player would.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> output = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Engine.Output = output.Add;
		Engine.IsEditor = false;
		Engine.Reset(typeof(bikeSelection).Assembly);
	}

	/// <summary>The bike chosen in the shop before the scene starts.</summary>
	protected int Bike = 1;

	/// <summary>Starts the program afresh on a scene, with this PlayerPrefs file.</summary>
	protected void Start(string scene, params (string key, object value)[] prefs)
	{
		Engine.Reset(typeof(bikeSelection).Assembly);
		output.Clear();
		Prefs(prefs);
		bikeSelection.bikeCount = Bike;
		Scenes.Start(scene);
	}

	/// <summary>Writes the PlayerPrefs file the program starts with.</summary>
	protected void Prefs(params (string key, object value)[] values) =>
		File.WriteAllLines(prefs, values.Select(v => v.key + "\t" + (v.value is int ? "int" : "string") + "\t" + v.value));

	/// <summary>The player's rider in a race scene.</summary>
	protected GameObject rider;
	protected float X => rider.transform.position.x;
	protected float Z => rider.transform.position.z;
	protected static string[] Popups => Engine.Objects.Where(o => o.name == "scorePopup(Clone)").Select(o => o.GetComponent<TextMesh>().text).ToArray();
	protected static void Kick() => Touch(1190.4f, 630.4f);

	/// <summary>Tilts the phone until the rider is at x.</summary>
	protected void SteerTo(float x)
	{
		Engine.Tilt(x > X ? 1 : -1);
		Until(() => System.Math.Abs(X - x) < 0.15f);
		Engine.Tilt(0);
	}

	/// <summary>The PlayerPrefs file as saved.</summary>
	protected string[] Saved => File.Exists(prefs) ? File.ReadAllLines(prefs) : new string[0];

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}
	/// <summary>Plays frames until the condition holds, at most max of them.</summary>
	protected static void Until(Func<bool> condition, int max = 6000)
	{
		for (int i = 0; i < max && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "not reached in " + max + " frames");
	}
	protected static void Touch(float x, float y) { Engine.Touch(x, y); Engine.Frame(); }
	protected static void Click(float x, float y) { Engine.Click(x, y); Engine.Frame(); }

	/// <summary>While paused the rider stays put; the resume button lets him ride on.</summary>
	protected void HeldUntilResume()
	{
		float z = Z;
		Frames(20);
		Assert.Equal(z, Z);
		Touch(934.4f, 395);
		Frames(5);
		Assert.True(Z > z);
	}

	/// <summary>Escape pauses and holds the rider, resume rides on, and the pause button's menu
	/// goes back to the shop; gameMode reads the scene's GUI script.</summary>
	protected void PauseResumeAndMenu(Func<string> gameMode)
	{
		Engine.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal("Pause", gameMode());
		HeldUntilResume();
		Touch(1222.4f, 60.8f);
		Touch(640, 395);
		Frames(1);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
	}

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	protected static IEnumerable<string> Screen => Scenes.Screen();
	protected static bool Shows(string line) => Scenes.Screen().Any(s => s.StartsWith(line));
	protected IEnumerable<string> Exceptions => output.Where(s => s.StartsWith("exception"));

	public void Dispose()
	{
		Engine.Reset(typeof(bikeSelection).Assembly);
		File.Delete(prefs);
	}
}
