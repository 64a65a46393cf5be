// Stand-in for Unity's engine: the built-in components and assets the game's scripts use
// (colliders, Rigidbody, Renderer, AudioSource, Animation, GUITexture, TextMesh, Camera, textures,
// clips). No renderer, audio output or physics solver: what they would show or play is kept as
// state the host can print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box in local space (centre, size) that the plain physics uses.</summary>
		internal virtual bool LocalBox(out Vector3 center, out Vector3 size) { center = size = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
	}

	/// <summary>Treated as its bounding box (upright capsule).</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(2 * radius, height, 2 * radius); return true; }
	}

	/// <summary>A wheel has no box here: it touches nothing.</summary>
	public class WheelCollider : Collider { }

	public enum ForceMode { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>Keeps velocity and constraints as state; it moves nothing.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	public class Texture : Object
	{
		public int width = 64;
	}
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object { }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		/// <summary>Seconds; the host's blank clips last 2 s.</summary>
		public float length = 2;
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
		public Material sharedMaterial { get => mat; set => mat = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float pitch = 1;
		/// <summary>The last sound started (not heard; there is no output).</summary>
		public string lastSound;
		bool CanPlay => enabled && gameObject.activeInHierarchy;
		public void Play() { if (CanPlay && clip != null) lastSound = clip.name; }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip) { if (CanPlay && clip != null) lastSound = clip.name; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public int layer;
		public float speed = 1;
		public WrapMode wrapMode;
		internal double startTime = -1;
		internal bool Playing => startTime >= 0 && (wrapMode == WrapMode.Loop || (Engine.time - startTime) * speed < clip.length);
	}

	/// <summary>Plays clips by name on layers and times them on scaled time; it moves no bones.</summary>
	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal AnimationState last;

		public void AddClip(AnimationClip clip, string newName)
		{
			if (!states.ContainsKey(newName)) states[newName] = new AnimationState { name = newName, clip = clip };
		}
		/// <summary>The state for a clip name, or null when no such clip was added.</summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

		public bool IsPlaying(string name) => this[name]?.Playing == true;

		/// <summary>A clip that is already playing is not rewound.</summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (var o in states.Values)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.startTime = -1;
			if (!s.Playing) s.startTime = Engine.time;
			last = s;
			return true;
		}
	}

	/// <summary>Shown at its transform's viewport position while enabled and active.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>60-degree perspective projection: x, y from 0 to 1 across the view, z the depth along the view.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float t = (float)Math.Tan(60 * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
			if (Math.Abs(v.z) < 1e-6f) return new Vector3(0.5f, 0.5f, v.z);
			return new Vector3(0.5f + v.x / (v.z * t * aspect) / 2, 0.5f + v.y / (v.z * t) / 2, v.z);
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		/// <summary>The nearest collider box (triggers too) along the ray within the distance and the
		/// layer mask; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var (c, min, max) in Engine.Boxes())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Inside(origin, min, max)) continue;
				float tmin = 0, tmax = maxDistance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref tmin, ref tmax) || !Slab(origin.y, d.y, min.y, max.y, ref tmin, ref tmax)
					|| !Slab(origin.z, d.z, min.z, max.z, ref tmin, ref tmax)) continue;
				if (tmin < best) { best = tmin; hitInfo = new RaycastHit { collider = c }; }
			}
			return hitInfo.collider != null;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
			p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

		static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}
	}
}
