using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine stand-in, and the game's static fields as they were when the
/// game was loaded, so that no test sees another's state.
/// </summary>
public abstract class GameTest
{
	static readonly List<(FieldInfo field, object value)> initial = typeof(AI_GUI).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected GameTest()
	{
		Engine.Reset();
		foreach (var (field, value) in initial)
			field.SetValue(null, value is Array a ? a.Clone() : value);
	}

	/// <summary>A plain object, under a parent when given, with the components asked for.</summary>
	protected static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A script on its own object, its public fields set by the caller as a scene wires them.</summary>
	protected static T Script<T>(string name = null, Transform parent = null) where T : Component =>
		Obj(name ?? typeof(T).Name, parent).AddComponent<T>();

	/// <summary>An object with a renderer (a blank placeholder for art).</summary>
	protected static GameObject Sprite(string name, Transform parent = null) => Obj(name, parent, typeof(MeshRenderer));

	/// <summary>A button: a box collider in front of a camera.</summary>
	protected static GameObject Button(string name, Vector3 position, Transform parent = null)
	{
		var go = Obj(name, parent, typeof(BoxCollider), typeof(MeshRenderer));
		go.transform.position = position;
		return go;
	}

	/// <summary>A camera at the origin facing +z, as the GUI cameras are.</summary>
	protected static Camera Cam(string name = "GUIcamera", string tag = "Untagged")
	{
		var go = Obj(name, null, typeof(Camera));
		go.tag = tag;
		return go.GetComponent<Camera>();
	}

	/// <summary>A mouse press on one frame and its release on the next, over the target as the camera sees it.</summary>
	protected static void Click(Camera cam, GameObject target)
	{
		Vector3 p = cam.WorldToScreenPoint(target.transform.position);
		Engine.MouseDown(0, p);
		Engine.Step();
		Engine.MouseUp(0, p);
		Engine.Step();
	}

	/// <summary>A shipped data file of data/, as a scene's TextAsset.</summary>
	protected static TextAsset Data(string file) =>
		new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)));

	/// <summary>Steps frames until the condition holds, at most the given seconds.</summary>
	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30f)
		{
			if (done()) return true;
			Engine.Step();
		}
		return done();
	}
}
