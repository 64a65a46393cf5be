using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and its own PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> output = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Engine.Output = output.Add;
		Engine.Reset(typeof(bikeSelection).Assembly);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	public void Dispose()
	{
		Engine.Reset(typeof(bikeSelection).Assembly);
		File.Delete(prefs);
	}
}
