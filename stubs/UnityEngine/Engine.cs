// Stand-in for the Unity engine (not the engine): the host's side. The host (a test or the example)
// registers how each scene is built, loads one, sets the input for a frame and steps frames; the
// frame loop calls the scripts as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public string method; public float due; public float repeat; }

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(Object obj, float due)> toDestroy = new List<(Object, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<KeyCode> heldForFrame = new HashSet<KeyCode>();
		static List<MonoBehaviour> deferred;
		internal static string pendingLevel;
		static AsyncOperation pendingOp;
		internal static float levelLoadedAt;
		/// <summary>How often Application.Quit was called.</summary>
		public static int quitCount;
		/// <summary>The scenes entered, in order.</summary>
		public static readonly List<string> loadedScenes = new List<string>();

		/// <summary>Starts afresh: no objects, scenes, saved preferences or input, the clock at 0.</summary>
		public static void Reset()
		{
			foreach (var g in scene.ToList()) if (g.transform.parent == null) DestroyNow(g);
			scene.Clear(); builders.Clear(); toDestroy.Clear(); touching.Clear(); loadedScenes.Clear();
			deferred = null; pendingLevel = null; pendingOp = null; levelLoadedAt = 0; quitCount = 0;
			PlayerPrefs.DeleteAll();
			ClearInput();
			Input.mousePosition = Vector3.zero; Input.acceleration = Vector3.zero;
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1;
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.loadedLevelName = "";
			Random.rng = new System.Random(1);
		}

		/// <summary>Registers how a scene is built; LoadLevel builds it.</summary>
		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Loads a scene at once, as the engine does at start-up.</summary>
		public static void LoadScene(string name) { pendingLevel = name; FinishLoad(); }

		/// <summary>Builds objects as a scene does: Awake and OnEnable run once the whole build is wired.</summary>
		public static void Build(Action build)
		{
			bool outer = deferred == null;
			if (outer) deferred = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				if (outer)
				{
					var list = deferred;
					deferred = null;
					foreach (var b in list) Activate(b);
				}
			}
		}

		/// <summary>Takes an object and its children out of the scene, to be held as a prefab.</summary>
		public static GameObject Prefab(GameObject go) { SetInScene(go, false); return go; }

		// ---- input for the next frame ----
		public static void Press(KeyCode k) { Input.down.Add(k); Input.held.Add(k); heldForFrame.Add(k); }
		public static void MouseDown(int button, Vector3 position) { Input.mousePosition = position; Input.mouseDown[button] = true; Input.mouseHeld[button] = true; }
		public static void MouseUp(int button, Vector3 position) { Input.mousePosition = position; Input.mouseUp[button] = true; Input.mouseHeld[button] = false; }
		public static void MouseHold(int button, bool held) { Input.mouseHeld[button] = held; }
		public static void MouseMove(Vector3 position) { Input.mousePosition = position; }
		public static void Touches(params Touch[] touches) { Input.touchList = touches; }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

		static void ClearInput()
		{
			Input.down.Clear();
			foreach (var k in heldForFrame) Input.held.Remove(k);
			heldForFrame.Clear();
			for (int i = 0; i < 3; i++) { Input.mouseDown[i] = false; Input.mouseUp[i] = false; }
			Input.touchList = new Touch[0];
		}

		/// <summary>Steps frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		/// <summary>One frame: Start, FixedUpdate, triggers, Update, invokes, coroutines, LateUpdate, then destroys and scene loads.</summary>
		public static void Step(float dt = 1f / 30f)
		{
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (var b in Live()) Begin(b);
			// FixedUpdate runs exactly once each frame here, whereas Unity runs it on a fixed
			// timestep, zero or more times a frame.
			foreach (var b in Live()) if (Begin(b)) b.Call("FixedUpdate");
			Triggers();
			foreach (var b in Live()) if (Begin(b)) b.Call("Update");
			foreach (var b in Behaviours().ToList())
			{
				foreach (var t in b.invokes.Where(t => t.due <= Time.time).ToList())
				{
					if (b.destroyed) break;
					if (t.repeat >= 0) t.due += Math.Max(t.repeat, 1e-4f); else b.invokes.Remove(t);
					b.Call(t.method);
				}
				foreach (var c in b.coroutines.ToList()) if (!b.destroyed) c.Step();
				b.coroutines.RemoveAll(c => c.done);
			}
			foreach (var b in Live()) if (Begin(b)) b.Call("LateUpdate");
			EndOfFrame();
			ClearInput();
		}

		/// <summary>Start, once, before any other frame message: also for a behaviour made earlier in this frame. Whether it is still live.</summary>
		static bool Begin(MonoBehaviour b)
		{
			if (!b.started) { b.started = true; b.Call("Start"); }
			return b.isActiveAndEnabled;
		}

		static IEnumerable<MonoBehaviour> Behaviours() => scene.Where(g => !g.destroyed && g.inScene).SelectMany(g => g.components.OfType<MonoBehaviour>());
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var b in Behaviours().Where(b => b.awoken).ToList())
				if (b.isActiveAndEnabled) yield return b;
		}

		static void EndOfFrame()
		{
			foreach (var d in toDestroy.Where(d => d.due <= Time.time).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			scene.RemoveAll(g => g.destroyed || !g.inScene);
			if (pendingLevel != null) FinishLoad();
		}

		static void FinishLoad()
		{
			string name = pendingLevel;
			var op = pendingOp;
			pendingLevel = null; pendingOp = null;
			// Every root object is destroyed, so nothing survives a load here, whereas Unity keeps
			// objects marked with DontDestroyOnLoad.
			foreach (var g in scene.ToList()) if (g.transform.parent == null) DestroyNow(g);
			scene.RemoveAll(g => g.destroyed);
			toDestroy.Clear(); touching.Clear();
			Application.loadedLevelName = name;
			levelLoadedAt = Time.time;
			loadedScenes.Add(name);
			if (builders.TryGetValue(name, out var build)) Build(build);
			if (op != null) op.isDone = true;
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			// The requested level is built at the end of this frame, in EndOfFrame, and the
			// operation is done then. Unity's asynchronous load completes over later frames.
			pendingLevel = name;
			return pendingOp = pendingOp ?? new AsyncOperation();
		}

		// ---- objects ----
		internal static void Register(GameObject go) { go.inScene = true; scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed && g.inScene);

		static void SetInScene(GameObject go, bool inScene)
		{
			if (go.inScene != inScene)
			{
				go.inScene = inScene;
				if (inScene) scene.Add(go);
			}
			foreach (var c in go.transform.children) SetInScene(c.gameObject, inScene);
		}

		internal static void ParentChanged(GameObject go)
		{
			var p = go.transform.parent;
			if (p != null && p.gameObject.inScene != go.inScene)
			{
				bool joining = p.gameObject.inScene;
				SetInScene(go, joining);
				if (joining) ActivateTree(go);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour b && b.gameObject.inScene) Activate(b);
		}

		/// <summary>Awake, then OnEnable, for a behaviour that is in the scene and active; deferred while a scene is built.</summary>
		static void Activate(MonoBehaviour b)
		{
			if (deferred != null) { deferred.Add(b); return; }
			if (b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
			if (b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledCalled = true; b.Call("OnEnable"); }
		}

		static void Deactivate(MonoBehaviour b)
		{
			if (b.enabledCalled) { b.enabledCalled = false; b.Call("OnDisable"); }
			foreach (var c in b.coroutines) c.done = true;
			b.coroutines.Clear();
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Activate(b);
			foreach (var c in go.transform.children.ToList()) ActivateTree(c.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Deactivate(b);
			foreach (var c in go.transform.children.ToList()) if (c.gameObject.activeSelf) DeactivateTree(c.gameObject);
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			if (!go.inScene || wasActive == go.activeInHierarchy) return;
			if (go.activeInHierarchy) ActivateTree(go); else DeactivateTree(go);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b); else Deactivate(b);
		}

		internal static void ScheduleDestroy(Object obj, float t) { toDestroy.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var c in go.transform.children.ToList()) DestroyNow(c.gameObject);
				if (go.inScene && go.activeInHierarchy) DeactivateTree(go);
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) if (b.awoken) b.Call("OnDestroy");
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.transform.DetachRaw();
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && c.gameObject.inScene)
				{
					if (c.gameObject.activeInHierarchy) Deactivate(b);
					if (b.awoken) b.Call("OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>GameObject.Find: the first active object of that name, or at the end of that path ("a/b/c").</summary>
		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (var g in SceneObjects())
			{
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && (!rooted || t.parent == null)) return g;
			}
			return null;
		}

		// ---- copies ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			Func<object, object> remap = o => o != null && map.TryGetValue(o, out var m) ? m : o;
			foreach (var pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, remap);
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			SetInScene(copy, true);
			ActivateTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static void CopyFields(Component from, Component to, Func<object, object> remap)
		{
			from.CopyTo(to);
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			if (!(from is MonoBehaviour)) return;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly;
					if (!serialized || (f.FieldType.IsArray && f.FieldType.GetElementType().IsArray)) continue;
					object v = f.GetValue(from);
					if (v is Array a)
					{
						var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++) na.SetValue(remap(a.GetValue(i)), i);
						v = na;
					}
					f.SetValue(to, remap(v));
				}
		}

		// ---- physics ----
		internal static IEnumerable<Collider> ActiveColliders() =>
			SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		/// <summary>OnTriggerEnter to both objects when two active colliders start to overlap.</summary>
		static void Triggers()
		{
			// Only OnTriggerEnter is sent, with no OnTriggerStay or OnTriggerExit, and any two
			// enabled colliders count. Unity needs a trigger collider and a Rigidbody on one of
			// the pair.
			var boxes = ActiveColliders().Select(c => (c, min: c.Min, max: c.Max)).OrderBy(b => b.min.x).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length && boxes[j].min.x <= boxes[i].max.x; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if (a.c.gameObject == b.c.gameObject) continue;
					if (a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
					var key = a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c);
					now.Add(key);
				}
			foreach (var pair in now)
			{
				if (touching.Contains(pair)) continue;
				SendTrigger(pair.Item1, pair.Item2);
				SendTrigger(pair.Item2, pair.Item1);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) return;
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.awoken || !b.gameObject.activeInHierarchy) continue;
				if (b.enabled) Begin(b);   // a disabled behaviour gets the message too, without its Start, as in the engine
				if (!b.destroyed && b.gameObject.activeInHierarchy) b.Call("OnTriggerEnter", other);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
