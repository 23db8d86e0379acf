// Stand-in for the Unity engine (not the engine): the built-in components and assets that the
// scripts use. Nothing is drawn or heard; each keeps the state that the scripts set, readable back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
			foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
			foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}
		public void SetTexture(string prop, Texture t) { textures[prop] = t; }
		public Texture GetTexture(string prop) => textures.TryGetValue(prop, out var t) ? t : null;
		public void SetTextureOffset(string prop, Vector2 o) { offsets[prop] = o; }
		public Vector2 GetTextureOffset(string prop) => offsets.TryGetValue(prop, out var o) ? o : Vector2.zero;
		public void SetTextureScale(string prop, Vector2 s) { scales[prop] = s; }
		public Vector2 GetTextureScale(string prop) => scales.TryGetValue(prop, out var s) ? s : Vector2.one;
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; else colors[prop] = c; }
		public Color GetColor(string prop) => prop == "_Color" ? color : colors.TryGetValue(prop, out var c) ? c : Color.white;
		public bool HasProperty(string prop) => true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; } }
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			var r = (Renderer)copy;
			r.enabled = enabled;
			r.materials = materials.Select(m => m == null ? null : new Material(m)).ToArray();
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>A box collider: its box is the object's world position and scale times size.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 Min => transform.position + center - Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		internal Vector3 Max => transform.position + center + Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			var c = (Collider)copy;
			c.enabled = enabled; c.isTrigger = isTrigger; c.center = center; c.size = size;
		}
	}
	public class BoxCollider : Collider { }
	public class Rigidbody : Component { public bool isKinematic; public bool useGravity; }

	/// <summary>An orthographic view: the screen maps onto a box of 2 * orthographicSize high, facing forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float fieldOfView = 60f;
		public float depth;
		float? aspectSet;
		public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }
		public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera mainCamera => main;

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
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			var c = (Camera)copy;
			c.orthographicSize = orthographicSize; c.aspectSet = aspectSet; c.depth = depth;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays nothing; keeps what is playing, and counts the plays and one-shots.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake;
		public bool isPlaying { get; private set; }
		public float time;
		/// <summary>Stand-in record: how often Play was called, and each one-shot with its volume.</summary>
		public int playCount;
		public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
		public void Play() { isPlaying = true; playCount++; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add((c, volumeScale)); }
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			var a = (AudioSource)copy;
			a.clip = clip; a.volume = volume; a.pitch = pitch; a.loop = loop; a.mute = mute; a.playOnAwake = playOnAwake;
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum WrapMode { Once, Loop, PingPong, Default, ClampForever }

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
		public bool Play() { return true; }
		public bool Play(string clip) { queued.Clear(); Begin(clip); return true; }
		public bool Play(string clip, PlayMode mode) => Play(clip);
		public void CrossFade(string clip) { Play(clip); }
		public void CrossFade(string clip, float fadeLength) { Play(clip); }
		public void CrossFade(string clip, float fadeLength, PlayMode mode) { Play(clip); }
		public void CrossFadeQueued(string clip) { CrossFadeQueued(clip, 0.3f); }
		public void CrossFadeQueued(string clip, float fadeLength) { CrossFadeQueued(clip, fadeLength, QueueMode.CompleteOthers); }
		public void CrossFadeQueued(string clip, float fadeLength, QueueMode mode)
		{
			if (current == null || mode == QueueMode.PlayNow) Begin(clip); else queued.Enqueue(clip);
		}
		public bool IsPlaying(string clip) { Advance(); return current == clip; }
		public bool isPlaying => current != null;
		public void Stop() { current = null; queued.Clear(); }
		internal void Advance()
		{
			while (queued.Count > 0 && Time.time - startedAt >= clipLength)
			{
				float next = startedAt + clipLength;
				Begin(queued.Dequeue());
				startedAt = next;
			}
		}
		internal override void CopyTo(Component copy, Func<object, object> remap) { ((Animation)copy).clipLength = clipLength; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			var t = (TextMesh)copy;
			t.text = text; t.color = color; t.fontSize = fontSize; t.characterSize = characterSize;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class GUIStyle { }
}
