// The start: does the engine's part on the stand-in (builds the scenes that the game goes through,
// steps frames, presses and releases), and prints what the scripts do.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Each scene builder sets this to its own new camera. Click reads it, so it holds the camera
	/// of the scene built last. The old camera is a root object, so it goes with its scene.
	/// </summary>
	static Camera guiCamera;
	/// <summary>
	/// This counts the entries of Engine.loadedScenes already printed. Run prints only the entries
	/// past it, so each scene entered is printed once, even when a click loads a scene inside
	/// Click's own frames.
	/// </summary>
	static int scenesSeen;

	static void Main()
	{
		// Each builder runs when its scene is entered, inside Engine.Build. The components it adds
		// get Awake and OnEnable only after the whole scene is wired.
		Engine.RegisterScene("Title", BuildTitle);
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<AI_Loading>());
		Engine.RegisterScene("Map", BuildMap);
		// A saved game that has reached stage 3.
		PlayerPrefs.SetInt("levelproccess", 3);
		// This builds Title at once, with no frame stepped. Its scripts get Start on the first
		// Engine.Step inside Run.
		Engine.LoadScene("Title");
		Run(0.5f);
		Click("Title");
		Run(0.5f);
		Console.WriteLine($"  map: levelproccess {AI_MapLevel.levelproccess}, tagstate {AI_GUImapPath.tagstate}");
		Run(1.5f);
		Report();
		Click("PrincessRunAway");
		Run(1.5f);
		Report();
		Click("GUI_WorldMap_GO");
		Run(0.5f);
	}

	static void Report()
	{
		// Marker has to be active here. Otherwise Find gives null and this line throws.
		Vector3 marker = GameObject.Find("Marker").transform.position;
		Console.WriteLine($"  map: tagstate {AI_GUImapPath.tagstate}, Current {PlayerPrefs.GetInt("Current")}, marker at {marker}");
	}

	/// <summary>Steps frames, printing each scene as it is entered.</summary>
	static void Run(float seconds)
	{
		// This steps at 30 frames per second of requested time. For example, 0.5 gives t = 0,
		// 1/30, ... up to about 14/30, so about 15 steps; the float sum may add one more.
		for (float t = 0; t < seconds; t += 1f / 30f)
		{
			Engine.Step();
			// This catches up on every scene entered during this Step. ToLoad and Current are read
			// after the load, as the new scene starts.
			for (; scenesSeen < Engine.loadedScenes.Count; scenesSeen++)
				Console.WriteLine($"scene {Engine.loadedScenes[scenesSeen]} (ToLoad \"{AI_Loading.ToLoad}\", Current {PlayerPrefs.GetInt("Current")})");
		}
	}

	/// <summary>A press and its release, a frame apart, over the named collider.</summary>
	static void Click(string name)
	{
		Console.WriteLine($"  click {name}");
		// The GUI camera turns the object's world position into the screen point over it, so the
		// press lands on its collider. An inactive or unknown name makes Find give null, and this
		// line throws.
		Vector3 p = guiCamera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		// The press and the release go in separate frames. Each input flag is cleared after the
		// Step that follows it, so no frame sees both.
		Engine.MouseDown(0, p);
		Engine.Step();
		Engine.MouseUp(0, p);
		// Run(1/30) takes exactly one more Step, because t = 1/30 is not below 1/30. In that Step
		// the release is read, and any scene the click loaded is printed.
		Run(1f / 30f);
	}

	static GameObject Part(string name, float x, float y, params Type[] components)
	{
		var go = new GameObject(name);
		// Every part sits at depth 5 on z, with x and y as given.
		go.transform.position = new Vector3(x, y, 5);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	static void BuildTitle()
	{
		guiCamera = new GameObject("GUIcamera").AddComponent<Camera>();
		Part("Title", 0, 0, typeof(BoxCollider));
		var popup = Part("Popup", 0, 2);
		Part("GUI_Popup_Yes", -1, 2, typeof(BoxCollider)).transform.parent = popup.transform;
		Part("GUI_Popup_No", 1, 2, typeof(BoxCollider)).transform.parent = popup.transform;
		// The popup and its two buttons are built and then hidden. While hidden, the yes/no
		// colliders are out of reach of Find and of the trigger pass.
		popup.SetActive(false);
		// AI_title goes on the camera object. Its GUI camera and popup are set here, before its
		// Awake, because the scene build defers activation.
		var title = guiCamera.gameObject.AddComponent<AI_title>();
		title.GUICamera = guiCamera.gameObject;
		title.Popup = popup;
	}

	static void BuildMap()
	{
		guiCamera = new GameObject("GUIcamera").AddComponent<Camera>();
		guiCamera.gameObject.AddComponent<AI_GUI>();
		Part("buttonSound", 0, 0, typeof(AudioSource));
		Part("GUI_WorldMap_GO", 6, -3, typeof(BoxCollider));
		Part("PrincessRunAway", -2, 1, typeof(BoxCollider));
		foreach (string dot in new[] { "Dot_Story_Start", "Dot_Story_1", "Dot_Level_1", "Rock" })
			Part(dot, 0, 4, typeof(MeshRenderer)).AddComponent<AI_MapLevel>();
		var path = new Transform[5];
		// The five path points zigzag: x is -6, -3, 0, 3, 6, and y alternates 0, 1, 0, 1, 0.
		for (int i = 0; i < path.Length; i++) path[i] = Part("MapPath" + i, -6 + 3 * i, i % 2, typeof(MeshRenderer)).transform;
		var mapPath = Part("Map", 0, 0).AddComponent<AI_GUImapPath>();
		mapPath.guicamera = guiCamera.gameObject;
		// This is a GameObject field of AI_GUImapPath named tag, given the Marker object that
		// Report later finds by name.
		mapPath.tag = Part("Marker", 0, 0, typeof(MeshRenderer));
		mapPath.MapPath = path;
		mapPath.cutSceneObj = Part("CutScene", 0, 0, typeof(MeshRenderer));
		mapPath.loading = Part("LoadingPicture", 0, 0, typeof(MeshRenderer));
	}
}
