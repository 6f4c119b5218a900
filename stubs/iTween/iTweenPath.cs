// Stand-in for iTween's visual path editor component: a named list of nodes.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	// A copy of the nodes of the active path with that name (any case), or null.
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in FindObjectsOfType<iTweenPath>())
			if (string.Equals(p.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase)) return p.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists!");
		return null;
	}
}
