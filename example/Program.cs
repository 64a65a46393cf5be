// The start: builds the first scene and plays it with the commands read from standard input.
//   dotnet run --project example -- [--editor] [SCENE]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		// The --editor flag may stand anywhere among the arguments; the first other argument names
		// the scene, and a name with a space, such as "bikeSelectLevel 2", must be quoted as one
		// argument.
		Engine.IsEditor = args.Contains("--editor");
		string first = args.FirstOrDefault(a => a != "--editor") ?? "bikeSelectLevel 2";
		Scenes.Start(first);
		string line;
		// ReadLine gives null at the end of input, which ends the program after PlayerPrefs are
		// saved.
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// A missing argument, a number that does not parse, an unknown key name or an unknown
			// command prints the usage line, and reading goes on.
			try { Command(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("usage: frames N | click X Y | touch X Y | key NAME | axis NAME VALUE | tilt X | screen | object NAME");
			}
		}
		// Unity writes PlayerPrefs when the program quits.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Command(string[] w)
	{
		switch (w[0])
		{
			// Only click, touch and key run a frame after the input, so the scripts see it at
			// once; axis and tilt just set state for later frames.
			case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
			case "click": Engine.Click(F(w[1]), F(w[2])); Engine.Frame(); break;
			case "touch": Engine.Touch(F(w[1]), F(w[2])); Engine.Frame(); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
			case "axis": Engine.SetAxis(w[1], F(w[2])); break;
			case "tilt": Engine.Tilt(F(w[1])); break;
			case "screen": foreach (string s in Scenes.Screen()) Console.WriteLine(s); break;
			// The rest of the words are joined back so that names with spaces, such as "Main
			// Camera", can be looked up.
			case "object": Console.WriteLine(Scenes.Describe(string.Join(" ", w.Skip(1)))); break;
			default: throw new ArgumentException(w[0]);
		}
	}
}
