// Replacement for the iTween plugin (own code written from its callers in src/, not the plugin's source):
// each tween is an iTween component on the tweened object, advanced frame by frame on the stand-in's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeInCirc, easeOutCirc, easeInExpo, easeOutExpo, easeInBack, easeOutBack }
	public enum LoopType { none }

	// State of one tween. Private, so a copy made by Instantiate is inert and removes itself.
	string kind;
	Hashtable args;
	float duration, elapsed;
	EaseType ease;
	bool realTime, running;
	Action<float> apply;

	// ---- arguments ----

	/// <summary>Pairs of key and value; keys are read case-insensitively.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString()] = args[i + 1];
		return h;
	}

	static float Num(Hashtable h, string key, float fallback)
	{
		object v = h[key];
		return v is IConvertible c ? Convert.ToSingle(c, CultureInfo.InvariantCulture) : fallback;
	}

	static bool Flag(Hashtable h, string key) { object v = h[key]; return v is IConvertible c && Convert.ToBoolean(c, CultureInfo.InvariantCulture); }

	/// <summary>The target of x/y/z (or a whole "position") starting from current; which axes are given.</summary>
	static Vector3 Axes(Hashtable h, Vector3 current, out bool[] given)
	{
		given = new bool[3];
		Vector3 to = current;
		if (h["position"] is Vector3 p) { to = p; given[0] = given[1] = given[2] = true; }
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (h[names[i]] != null) { to[i] = Num(h, names[i], to[i]); given[i] = true; }
		return to;
	}

	static Vector3 Get(Transform t, bool local) => local ? t.localPosition : t.position;
	static void Set(Transform t, bool local, Vector3 v) { if (local) t.localPosition = v; else t.position = v; }
	static Vector3 Mix(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

	// ---- the tween component ----

	/// <summary>Stops any tween of the same kind on the target and adds a new one, configured from the arguments.</summary>
	static iTween Launch(GameObject target, Hashtable args, string kind)
	{
		if (target == null) { Debug.LogError("iTween: the target of " + kind + " is missing"); return null; }
		foreach (var old in target.GetComponents<iTween>())
			if (old.kind == kind && old.running) { old.running = false; Destroy(old); }
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = Num(args, "time", 1f);
		t.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
		t.realTime = Flag(args, "ignoretimescale");
		t.running = true;
		return t;
	}

	void Update()
	{
		if (!running || apply == null) { running = false; Destroy(this); return; }
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < duration) { apply(Ease(ease, elapsed / duration)); return; }
		apply(1f);
		running = false;
		Destroy(this);
		string done = args["oncomplete"] as string;
		if (done != null)
		{
			GameObject to = args["oncompletetarget"] as GameObject ?? gameObject;
			if (to != null) to.SendMessage(done, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Eased fraction of a tween at fraction t of its time (0 at 0, 1 at 1; the back curves overshoot).</summary>
	static float Ease(EaseType e, float t)
	{
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		double x = t, s = 1.70158, u = 1 - x;
		switch (e)
		{
			case EaseType.easeInQuad: return (float)(x * x);
			case EaseType.easeOutQuad: return (float)(1 - u * u);
			case EaseType.easeInCubic: return (float)(x * x * x);
			case EaseType.easeOutCubic: return (float)(1 - u * u * u);
			case EaseType.easeInCirc: return (float)(1 - Math.Sqrt(1 - x * x));
			case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - u * u);
			case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (x - 1));
			case EaseType.easeOutExpo: return (float)(1 - Math.Pow(2, -10 * x));
			case EaseType.easeInBack: return (float)(x * x * ((s + 1) * x - s));
			case EaseType.easeOutBack: return (float)(1 - u * u * ((s + 1) * u - s));
			default: return t;
		}
	}

	/// <summary>How many tweens are running on the object.</summary>
	public static int Count(GameObject target) => target == null ? 0 : target.GetComponents<iTween>().Count(t => t.running);

	// ---- tweens ----

	/// <summary>Moves to x/y/z or "position" (other axes kept), or along "path" (Vector3[] or Transform[]) from where it is.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "move");
		if (tw == null) return;
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 from = Get(tr, local);
		if (args["path"] != null)
		{
			var pts = Points(args["path"], local).ToList();
			if (pts.Count > 0 && pts[0] != from) pts.Insert(0, from);
			Vector3[] path = pts.ToArray();
			tw.apply = p => { if (path.Length > 0) Set(tr, local, PathPoint(path, p)); };
			return;
		}
		Vector3 to = Axes(args, from, out bool[] given);
		tw.apply = p =>
		{
			Vector3 now = Get(tr, local), v = Mix(from, to, p);
			for (int i = 0; i < 3; i++) if (given[i]) now[i] = v[i];
			Set(tr, local, now);
		};
	}

	/// <summary>Called every frame: moves at once part of the way to the target, about 98% of it over "time" (easetype not used).</summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		if (target == null) return;
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 now = Get(tr, local);
		Vector3 to = Axes(args, now, out _);
		float time = Num(args, "time", 1f);
		float dt = Flag(args, "ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = time <= 0f ? 1f : 1f - (float)Math.Exp(-4.0 * dt / time);
		Set(tr, local, Mix(now, to, f));
	}

	/// <summary>Moves by x/y/z over the time, along the object's own axes.</summary>
	public static void MoveAdd(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "move");
		if (tw == null) return;
		Transform tr = target.transform;
		Vector3 amount = Axes(args, Vector3.zero, out _);
		float last = 0f;
		tw.apply = p => { tr.Translate(amount * (p - last), Space.Self); last = p; };
	}

	/// <summary>Scales (localScale) to x/y/z; other axes kept.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "scale");
		if (tw == null) return;
		Transform tr = target.transform;
		Vector3 from = tr.localScale;
		Vector3 to = Axes(args, from, out bool[] given);
		tw.apply = p =>
		{
			Vector3 now = tr.localScale, v = Mix(from, to, p);
			for (int i = 0; i < 3; i++) if (given[i]) now[i] = v[i];
			tr.localScale = now;
		};
	}

	/// <summary>Turns to the Euler angles x/y/z, each angle going from its current value to the one given.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "rotate");
		if (tw == null) return;
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 from = local ? tr.localEulerAngles : tr.eulerAngles;
		Vector3 to = Axes(args, from, out _);
		tw.apply = p =>
		{
			if (local) tr.localEulerAngles = Mix(from, to, p); else tr.eulerAngles = Mix(from, to, p);
		};
	}

	/// <summary>Tweens the given channels (r, g, b, a) of the material colours of the object and its children.</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "color");
		if (tw == null) return;
		var mats = new List<Material>();
		CollectMaterials(target.transform, mats);
		Color[] from = mats.Select(m => m.color).ToArray();
		Color[] to = from.Select(c =>
		{
			c.r = Num(args, "r", c.r); c.g = Num(args, "g", c.g); c.b = Num(args, "b", c.b); c.a = Num(args, "a", c.a);
			return c;
		}).ToArray();
		tw.apply = p =>
		{
			for (int i = 0; i < mats.Count; i++)
			{
				Color a = from[i], b = to[i];
				mats[i].color = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
			}
		};
	}

	static void CollectMaterials(Transform t, List<Material> into)
	{
		foreach (var r in t.GetComponents<Renderer>()) into.AddRange(r.materials.Where(m => m != null));
		for (int i = 0; i < t.childCount; i++) CollectMaterials(t.GetChild(i), into);
	}

	/// <summary>Tweens a number from "from" to "to", sending it each frame to the "onupdate" method of "onupdatetarget" (default the object).</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "value");
		if (tw == null) return;
		float from = Num(args, "from", 0f), to = Num(args, "to", 0f);
		string method = args["onupdate"] as string;
		GameObject receiver = args["onupdatetarget"] as GameObject ?? target;
		tw.apply = p =>
		{
			if (method != null && receiver != null) receiver.SendMessage(method, from + (to - from) * p, SendMessageOptions.DontRequireReceiver);
		};
	}

	/// <summary>Shakes by up to x/y/z (dying away over the time), then returns to where it was.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		var tw = Launch(target, args, "shake");
		if (tw == null) return;
		tw.ease = EaseType.linear;
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 amount = Axes(args, Vector3.zero, out _);
		var rng = new System.Random(1);
		Vector3 offset = Vector3.zero;
		tw.apply = p =>
		{
			Vector3 next = Vector3.zero;
			if (p < 1f)
				for (int i = 0; i < 3; i++) next[i] = amount[i] * (1f - p) * (float)(rng.NextDouble() * 2 - 1);
			Set(tr, local, Get(tr, local) - offset + next);
			offset = next;
		};
	}

	// ---- paths: one Catmull-Rom curve through all the points, its end points doubled as control points ----

	static IEnumerable<Vector3> Points(object path, bool local)
	{
		if (path is Vector3[] v) return v;
		if (path is Transform[] t) return t.Where(x => x != null).Select(x => local ? x.localPosition : x.position);
		if (path is IEnumerable<Vector3> list) return list;
		return new Vector3[0];
	}

	static Vector3[] Points(Transform[] path) => Points((object)path, false).ToArray();

	static Vector3 PathPoint(Vector3[] p, float percent)
	{
		int n = p.Length;
		if (n == 0) return Vector3.zero;
		if (percent <= 0f || n == 1) return p[0];
		if (percent >= 1f) return p[n - 1];
		float f = percent * (n - 1);
		int i = Math.Min((int)f, n - 2);
		float u = f - i, u2 = u * u, u3 = u2 * u;
		Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, n - 1)];
		return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * u2 + (3f * b - a - 3f * c + d) * u3);
	}

	/// <summary>The point at a fraction (clamped to 0..1) of the curve through the points: 0 is the first, 1 the last.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent) => PathPoint(path ?? new Vector3[0], percent);
	public static Vector3 PointOnPath(Transform[] path, float percent) => PathPoint(Points(path), percent);

	/// <summary>The length of the curve, measured finely (at least as finely as 10000 steps).</summary>
	public static float PathLength(Vector3[] path)
	{
		if (path == null || path.Length < 2) return 0f;
		int steps = Math.Max(20000, 64 * (path.Length - 1));
		double length = 0;
		Vector3 prev = path[0];
		for (int i = 1; i <= steps; i++)
		{
			Vector3 next = PathPoint(path, (float)((double)i / steps));
			length += Vector3.Distance(prev, next);
			prev = next;
		}
		return (float)length;
	}

	/// <summary>Puts the object (its world position) at that fraction of the curve.</summary>
	public static void PutOnPath(GameObject target, Vector3[] path, float percent) { if (target != null) target.transform.position = PointOnPath(path, percent); }
	public static void PutOnPath(GameObject target, Transform[] path, float percent) { if (target != null) target.transform.position = PointOnPath(path, percent); }

	/// <summary>Editor drawing: draws nothing.</summary>
	public static void DrawPath(Vector3[] path) { }
	public static void DrawPath(Vector3[] path, Color color) { }
	public static void DrawPath(Transform[] path) { }
	public static void DrawPath(Transform[] path, Color color) { }
	public static void DrawPathGizmos(Vector3[] path, Color color) { }
}
