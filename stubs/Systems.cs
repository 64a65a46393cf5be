// Stand-in for Unity's engine: the static services (Time, Input, Screen, Application, PlayerPrefs,
// Resources, Debug), the recorded immediate-mode GUI, attributes and yield instructions, as the
// game's scripts use them. Engine.cs sets their state each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float timeScaleValue = 1;
		public static float timeScale { get => timeScaleValue; set => timeScaleValue = value; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>The frame's scaled 0.02 s; inside FixedUpdate the fixed step, as in Unity.</summary>
		public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : Engine.frameDelta;
		public static float smoothDeltaTime => Engine.frameDelta;
		public static float realtimeSinceStartup => (float)Engine.realTime;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Touch[] frameTouches = new Touch[0];
		public static Vector3 acceleration;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>Screen coordinates with the origin at the bottom left.</summary>
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static int touchCount => frameTouches.Length;
		public static Touch GetTouch(int index) => frameTouches[index];
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static bool isEditor => Engine.isEditor;
		public static bool isPlaying => true;
		public static string loadedLevelName => Engine.level;
		public static int loadedLevel => Array.IndexOf(Engine.scenes, Engine.level);
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.scenes[index]);
		/// <summary>Progress climbs over a few frames while the old scene plays on, then it loads.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation { level = levelName };
			Engine.loads.Add(op);
			return op;
		}
	}

	public class YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public float progress { get; internal set; }
		internal bool isDone;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal double resumeAt;
		internal int steppedIn;
	}

	/// <summary>Kept in the text file PlayerPrefs.txt in the working directory (or the path in the
	/// PLAYERPREFS environment variable), one key a line with its type; Save writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		internal static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p.Length > 0 ? p : "PlayerPrefs.txt";
		internal static void Reset() => values = null;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] f = line.Split('\t');
						if (f.Length < 3) continue;
						values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)string.Join("\t", f.Skip(2));
					}
				return values;
			}
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv =>
			kv.Key + "\t" + (kv.Value is int i ? "int\t" + i.ToString(CultureInfo.InvariantCulture) : "string\t" + kv.Value)));
	}

	/// <summary>Finds Resources/NAME.png (a Texture2D) or Resources/NAME.mat (a Material) in the
	/// build output; each asset is loaded once.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (path == null) return null;
			if (loaded.TryGetValue(path, out Object o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (File.Exists(Path.Combine(dir, path + ".png"))) o = new Texture2D { name = path };
			else if (File.Exists(Path.Combine(dir, path + ".mat"))) o = new Material { name = path };
			if (o != null) loaded[path] = o;
			return o;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output("log: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum ScaleMode { StretchToFill = 0 }

	/// <summary>One GUI call of the frame, as a renderer would have drawn it.</summary>
	public sealed class GuiItem
	{
		public string kind, text;
		public Rect rect;
		public bool disabled;
		public float angle;
	}

	/// <summary>Immediate-mode GUI, recorded. A button is pressed when it is the first enabled button
	/// of the frame whose rect holds the frame's click, which it uses up.</summary>
	public static class GUI
	{
		public static bool enabled = true;
		public static int depth;
		internal static float angle;
		internal static Vector2 pivot;
		internal static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static Vector2? click;

		internal static void BeginCall() { enabled = true; angle = 0; groups.Clear(); }

		static Rect Place(Rect r)
		{
			foreach (Vector2 g in groups) { r.x += g.x; r.y += g.y; }
			if (angle == 0) return r;
			Vector2 c = Turn(new Vector2(r.x + r.width / 2, r.y + r.height / 2), angle);
			return new Rect(c.x - r.width / 2, c.y - r.height / 2, r.width, r.height);
		}
		static Vector2 Turn(Vector2 p, float degrees)
		{
			double a = degrees * Math.PI / 180, dx = p.x - pivot.x, dy = p.y - pivot.y;
			return new Vector2((float)(pivot.x + dx * Math.Cos(a) - dy * Math.Sin(a)), (float)(pivot.y + dx * Math.Sin(a) + dy * Math.Cos(a)));
		}
		static void Record(string kind, string text, Rect r) =>
			Engine.gui.Add(new GuiItem { kind = kind, text = text, rect = Place(r), disabled = !enabled, angle = angle });

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", style?.name, position);
			if (!enabled || click == null) return false;
			Vector2 p = angle == 0 ? click.Value : Turn(click.Value, -angle);
			foreach (Vector2 g in groups) { p.x -= g.x; p.y -= g.y; }
			if (!position.Contains(p)) return false;
			click = null;
			return true;
		}
		public static void Label(Rect position, string text, GUIStyle style) => Record("label", text, position);
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) throw new ArgumentNullException(nameof(image));
			Record("texture", image.name, position);
		}
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
		public static void BeginGroup(Rect position) => groups.Push(new Vector2(position.x, position.y));
		public static void EndGroup() => groups.Pop();
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn after it by angle degrees about the pivot.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			// Rotations about the same pivot add up; the scripts always turn about the screen centre.
			GUI.pivot = pivotPoint;
			GUI.angle += angle;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
