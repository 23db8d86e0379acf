// Stand-in for the Unity engine (not the engine): the built-in components and assets that the
// scripts use. Nothing is drawn or heard; each keeps the state that the scripts set, readable back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
			foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
			foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
		}
		public void SetTexture(string prop, Texture t) { textures[prop] = t; }
		public Texture GetTexture(string prop) => textures.TryGetValue(prop, out var t) ? t : null;
		public void SetTextureOffset(string prop, Vector2 o) { offsets[prop] = o; }
		public Vector2 GetTextureOffset(string prop) => offsets.TryGetValue(prop, out var o) ? o : Vector2.zero;
		public void SetTextureScale(string prop, Vector2 s) { scales[prop] = s; }
		public Vector2 GetTextureScale(string prop) => scales.TryGetValue(prop, out var s) ? s : Vector2.one;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// This returns the shared first material itself. Unity's Renderer.material instead makes a
		/// copy of the material for this renderer on first use and returns that copy.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		internal override void CopyTo(Component copy)
		{
			var r = (Renderer)copy;
			r.enabled = enabled;
			r.materials = materials.Select(m => m == null ? null : new Material(m)).ToArray();
		}
	}
	public class MeshRenderer : Renderer { }

	/// <summary>A box collider: its box is the object's world position and scale times size.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box ignores rotation and has no center offset, and every Collider here is such a
		/// box. Unity's BoxCollider rotates with its object and has a center.
		/// </summary>
		internal Vector3 Min => transform.position - Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		internal Vector3 Max => transform.position + Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		internal override void CopyTo(Component copy)
		{
			var c = (Collider)copy;
			c.enabled = enabled; c.size = size;
		}
	}
	public class BoxCollider : Collider { }

	/// <summary>An orthographic view: the screen maps onto a box of 2 * orthographicSize high, facing forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		float? aspectSet;
		public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }
		public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera mainCamera => main;

		/// <summary>
		/// Every camera here projects orthographically, whereas a Unity camera is perspective
		/// unless it is set to orthographic.
		/// </summary>
		Vector3 ViewOffset(Vector3 screen) => new Vector3(
			(screen.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
			(screen.y / Screen.height - 0.5f) * 2f * orthographicSize, screen.z);
		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 v = ViewOffset(screen);
			return new Ray(transform.position + transform.right * v.x + transform.up * v.y, transform.forward);
		}
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 v = ViewOffset(screen);
			return transform.position + transform.right * v.x + transform.up * v.y + transform.forward * v.z;
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3((d.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (d.y / (2f * orthographicSize) + 0.5f) * Screen.height, d.z);
		}
		internal override void CopyTo(Component copy)
		{
			var c = (Camera)copy;
			c.orthographicSize = orthographicSize; c.aspectSet = aspectSet;
		}
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing; keeps what is playing, and counts the plays and one-shots.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>Stand-in record: how often Play was called, and each one-shot with its volume.</summary>
		public int playCount;
		public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
		public void Play() { isPlaying = true; playCount++; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add((c, volumeScale)); }
		internal override void CopyTo(Component copy)
		{
			var a = (AudioSource)copy;
			a.volume = volume;
		}
	}

	/// <summary>
	/// Clips play by name: the clip last asked for with Play or CrossFade is playing; a queued clip
	/// follows once the one before it has played for clipLength seconds.
	/// </summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1f;
		public string current;
		float startedAt;
		readonly Queue<string> queued = new Queue<string>();
		public readonly List<string> played = new List<string>();
		void Begin(string clip) { current = clip; startedAt = Time.time; played.Add(clip); }
		/// <summary>
		/// fadeLength is ignored and the clip takes over at once, unlike Unity, which blends the
		/// clips over that time.
		/// </summary>
		public void CrossFade(string clip, float fadeLength) { queued.Clear(); Begin(clip); }
		public void CrossFadeQueued(string clip, float fadeLength)
		{
			if (current == null) Begin(clip); else queued.Enqueue(clip);
		}
		public bool IsPlaying(string clip) { Advance(); return current == clip; }
		internal void Advance()
		{
			while (queued.Count > 0 && Time.time - startedAt >= clipLength)
			{
				float next = startedAt + clipLength;
				Begin(queued.Dequeue());
				startedAt = next;
			}
		}
		internal override void CopyTo(Component copy) { ((Animation)copy).clipLength = clipLength; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		internal override void CopyTo(Component copy) { ((TextMesh)copy).text = text; }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class GUIStyle { }
}
