// Replacement for the iTween path component (own code written from its callers in src/): a named list of
// nodes placed in a scene; GetPath finds one by name among the scene's active path components.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>A copy of the nodes of the path of that name (case-insensitive) in the scene, or null (logged) if there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		var found = Engine.SceneObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents<iTweenPath>())
			.FirstOrDefault(p => p.enabled && string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase));
		if (found == null)
		{
			Debug.LogError("iTweenPath: no path named " + requestedName);
			return null;
		}
		return found.nodes.ToArray();
	}
}
