// Stand-in for the Unity engine (not the engine): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) Engine.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (addToScene) Engine.Register(this);
		}

		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActivityChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// Messages reach the behaviours even when the game object is inactive, whereas Unity sends
		/// no messages to inactive objects. A missing receiver only reaches Debug.LogError, which
		/// does nothing in these stubs.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) found |= b.Call(methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) => Engine.Find(name);
		/// <summary>
		/// Any tag string is accepted here, and a tag that no object has gives null or an empty
		/// array, unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Camera camera => gameObject.camera;
		public Collider collider => gameObject.collider;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
		/// <summary>Copies this component's own state onto a fresh copy made by Instantiate.</summary>
		internal virtual void CopyTo(Component copy) { }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
		internal bool isActiveAndEnabled => enabledFlag && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a message method by name, with the argument when it takes one. Returns whether it exists.</summary>
		internal bool Call(string name, object arg = null)
		{
			var m = Method(GetType(), name);
			if (m == null) return false;
			object result;
			try
			{
				result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}

		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Timer { method = methodName, due = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Timer { method = methodName, due = Time.time + time, repeat = repeatRate }); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Method(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return StartCoroutine(routine);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal bool done;
		float resumeAt;
		object waitingOn;

		/// <summary>Runs the routine up to its next yield, unless what it waits for is not over yet.</summary>
		internal void Step()
		{
			if (done) return;
			if (waitingOn is WaitForSeconds && Time.time < resumeAt) return;
			if (waitingOn is AsyncOperation op && !op.isDone) return;
			if (waitingOn is Coroutine inner && !inner.done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch { done = true; throw; }
			if (!more) { done = true; return; }
			waitingOn = routine.Current;
			if (waitingOn is WaitForSeconds w) resumeAt = Time.time + w.seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
