// The host's table of scenes: each builder creates just the objects its scripts find, test or are
// wired to. Application.LoadLevel and LoadLevelAsync from the scripts come back here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		["bikeSelectLevel 2"] = Shop,
		["mainMenu3"] = Menu,
		["sceneNewEnv"] = FatKnockout,
		["heavyBikeEnvoirment"] = HeavyKnockout,
		["endlessMode"] = FatEndless,
		["heavybikeGame"] = HeavyEndless,
	};

	/// <summary>Starts the program on the first scene.</summary>
	public static void Start(string first)
	{
		Engine.Scenes = builders.Keys.ToArray();
		Engine.BuildScene = name =>
		{
			if (!builders.TryGetValue(name, out Action build)) { Engine.Output("no scene " + name); return; }
			build();
			Finish();
		};
		Engine.Load(first);
	}

	static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
	static string N(Vector3 v) => "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")";

	/// <summary>The last frame's GUI, then each shown GUITexture.</summary>
	public static IEnumerable<string> Screen()
	{
		foreach (GuiItem g in Engine.Gui)
			yield return (g.kind == "label" ? "label \"" + g.text + "\"" : g.kind + " " + g.text)
				+ " " + N(g.rect.x) + " " + N(g.rect.y) + " " + N(g.rect.width) + " " + N(g.rect.height)
				+ (g.angle != 0 ? " rotated " + N(g.angle) : "") + (g.disabled ? " disabled" : "");
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			GUITexture t = o.guiTexture;
			if (t != null && t.enabled && t.texture != null)
				yield return "guitexture " + t.texture.name + " " + N(o.transform.position.x) + " " + N(o.transform.position.y);
		}
	}

	/// <summary>One line about the named object.</summary>
	public static string Describe(string name)
	{
		GameObject o = Engine.Objects.FirstOrDefault(x => x.name == name);
		if (o == null) return "no object " + name;
		Transform t = o.transform;
		string s = name + (o.activeInHierarchy ? " active" : " inactive") + " position " + N(t.position)
			+ " rotation " + N(t.localEulerAngles) + " scale " + N(t.localScale);
		if (o.GetComponent<TextMesh>() is TextMesh m) s += " text \"" + m.text + "\"";
		if (o.animation != null && Engine.PlayingClip(o.animation) is string clip) s += " clip " + clip;
		if (o.audio?.lastSound is string sound) s += " sound " + sound;
		if (o.renderer?.sharedMaterial?.mainTexture is Texture tex) s += " texture " + tex.name;
		return s;
	}
}
