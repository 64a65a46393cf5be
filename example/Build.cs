// The host's scene-building helpers: objects with names, tags, layers, child order, components
// and rotations; blank named assets for the asset fields a scene leaves empty; and the stand-in for
// animated limbs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Build
{
	/// <summary>Every object built for the scene, prefabs too.</summary>
	static readonly List<GameObject> built = new List<GameObject>();

	/// <summary>An object at a local position, rotation (euler) and scale under the parent.</summary>
	public static GameObject O(string name, Transform parent = null, Vector3? at = null, Vector3? rot = null, Vector3? scale = null,
		string tag = null, int layer = 0, bool active = true)
	{
		var go = new GameObject(name) { layer = layer };
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = at ?? Vector3.zero;
		if (rot != null) go.transform.localEulerAngles = rot.Value;
		else go.transform.localRotation = Quaternion.identity;
		if (scale != null) go.transform.localScale = scale.Value;
		go.SetActive(active);
		built.Add(go);
		return go;
	}

	public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	public static Vector3 S(float s) => new Vector3(s, s, s);

	/// <summary>Adds a component, wires it, then gives its empty asset fields blank assets named
	/// after the field (array items: field name and index).</summary>
	public static T Add<T>(this GameObject go, Action<T> wire = null) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		wire?.Invoke(c);
		if (c is MonoBehaviour) Blanks(c);
		return c;
	}

	public static BoxCollider Box(this GameObject go, Vector3 center, Vector3 size, bool trigger = false) =>
		go.Add<BoxCollider>(b => { b.center = center; b.size = size; b.isTrigger = trigger; });

	public static Renderer Skin(this GameObject go, string texture) =>
		go.Add<Renderer>(r => r.material = new Material { name = go.name, mainTexture = new Texture2D { name = texture } });

	public static AudioSource Sound(this GameObject go, string clip = null) =>
		go.Add<AudioSource>(a => { if (clip != null) a.clip = new AudioClip { name = clip }; });

	/// <summary>Takes the object out of the scene: a prefab the scripts clone.</summary>
	public static GameObject Prefab(GameObject go) => Engine.Prefab(go);

	static readonly Dictionary<Type, Func<string, object>> blank = new Dictionary<Type, Func<string, object>>
	{
		[typeof(AnimationClip)] = n => new AnimationClip { name = n },
		[typeof(AudioClip)] = n => new AudioClip { name = n },
		[typeof(Texture)] = n => new Texture2D { name = n },
		[typeof(Texture2D)] = n => new Texture2D { name = n },
		[typeof(Material)] = n => new Material { name = n },
		[typeof(GUIStyle)] = n => new GUIStyle { name = n },
	};

	static void Blanks(object c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (blank.TryGetValue(f.FieldType, out var make))
			{
				object v = f.GetValue(c);
				if (v == null || (v is GUIStyle g && g.name == "")) f.SetValue(c, make(f.Name));
			}
			else if (f.FieldType.IsArray && blank.TryGetValue(f.FieldType.GetElementType(), out make) && f.GetValue(c) is Array a)
				for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(make(f.Name + i), i);
		}
	}

	/// <summary>Ends a scene: each script's clips are added to the Animation on its own object and
	/// on the objects its fields point at.</summary>
	public static void Finish()
	{
		foreach (GameObject go in built)
			foreach (MonoBehaviour b in Engine.ComponentsOf(go).OfType<MonoBehaviour>())
			{
				var fields = b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				var clips = fields.Select(f => f.GetValue(b)).OfType<AnimationClip>().ToList();
				if (clips.Count == 0) continue;
				var owners = fields.Select(f => f.GetValue(b)).OfType<Component>().Select(c => c.gameObject).Prepend(go);
				foreach (Animation anim in owners.Select(o => o.animation).Where(a => a != null))
					foreach (AnimationClip clip in clips) anim.AddClip(clip, clip.name);
			}
		built.Clear();
	}
}

/// <summary>Stands in for what the scripts wait on from animation: a limb's collider is enabled only
/// while its rider's Animation plays one of the limb's clips (kick, punch or attack).</summary>
class Limb : MonoBehaviour
{
	public Animation anim;
	public string[] clips;

	void FixedUpdate()
	{
		bool on = clips.Any(anim.IsPlaying);
		foreach (Collider col in Engine.ComponentsOf(gameObject).OfType<Collider>()) col.enabled = on;
	}
}
