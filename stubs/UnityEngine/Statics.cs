// Stand-in for the Unity engine (not the engine): clock, input, application, screen, saved
// preferences, physics queries and the other static services that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad => time - Engine.levelLoadedAt;
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input for the current frame, as the host set it with Engine.Press, MouseDown, Touches and the like.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static Touch[] touchList = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyDown(string name) => GetKeyDown(KeyOf(name));
		/// <summary>
		/// Only "left" and "right" are mapped from Unity's key names, and any other string must be
		/// a KeyCode member name (case ignored), so names such as "up" that Unity accepts throw
		/// ArgumentException here.
		/// </summary>
		static KeyCode KeyOf(string name)
		{
			switch (name)
			{
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				default: return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			}
		}
		public static bool GetMouseButton(int b) => mouseHeld[b];
		public static bool GetMouseButtonDown(int b) => mouseDown[b];
		public static bool GetMouseButtonUp(int b) => mouseUp[b];
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int i) => touchList[i];
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these keys exist, numbered in order from 0 rather than with Unity's KeyCode values.
		/// </summary>
		None, Escape, A, D, F, G, L, S, W, X, Z, RightArrow, LeftArrow, F1, F2, F3, F4, F5
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>The host may set it, so that the touch branches of the scripts run.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name);
		/// <summary>Recorded: Engine.quitCount counts the calls.</summary>
		public static void Quit() { Engine.quitCount++; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// These are plain fields with fixed defaults that anything can set, whereas Unity's
		/// Screen.width and height are read-only and report the real size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	/// <summary>Saved preferences, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		/// <summary>
		/// Both discard the message, whereas Unity writes it to the console.
		/// </summary>
		public static void Log(object message) { }
		public static void LogError(object message) { }
	}

	/// <summary>Editor drawing: draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) => Raycast(origin, direction, out hit, distance, DefaultRaycastLayers);

		/// <summary>The nearest box hit along the ray, among active colliders on the layers of the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (var c in Engine.ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Slab(origin, direction, c.Min, c.Max, out float t) && t <= best)
				{
					best = t;
					found = true;
					hit = new RaycastHit { collider = c, point = origin + direction * t };
				}
			}
			return found;
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			// Because tmin starts at 0, a ray whose origin lies inside a box hits it at the
			// origin, while Unity's raycasts do not detect a collider that contains the origin.
			float tmin = 0f, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { t = 0; return false; }
			}
			t = tmin;
			return true;
		}
	}
}
