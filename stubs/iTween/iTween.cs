// Stand-in for iTween: Hash, MoveTo (to a position or along a path) and RotateAdd, run frame by frame as a component on the object.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutExpo, linear }

	Vector3[] path;      // move: spline points, first and last are the mirrored end controls
	Vector3 amount;      // rotate: degrees to add
	Quaternion startRotation;
	bool isLocal, realTime;
	float time = 1f, elapsed, lastRealtime;
	EaseType ease = EaseType.easeOutExpo;
	string oncomplete;
	GameObject oncompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Moves target to "position" or along "path" (through each point, starting where it is) over "time" seconds.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args["time"] == null ? 1f : System.Convert.ToSingle(args["time"]));
		t.isLocal = args["islocal"] is bool && (bool)args["islocal"];
		t.realTime = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
		t.oncomplete = args["oncomplete"] as string;
		t.oncompleteTarget = args["oncompletetarget"] as GameObject;
		Vector3 from = t.isLocal ? target.transform.localPosition : target.transform.position;
		List<Vector3> p = new List<Vector3>(args["path"] as Vector3[] ?? new Vector3[] { (Vector3)args["position"] });
		if (p[0] != from) p.Insert(0, from);
		if (p.Count == 1) p.Add(from);
		p.Insert(0, p[0] + (p[0] - p[1]));
		int n = p.Count;
		p.Add(p[n - 1] + (p[n - 1] - p[n - 2]));
		t.path = p.ToArray();
	}

	// Turns target by amount degrees (local axes) over time seconds.
	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		iTween t = Launch(target, time);
		t.amount = amount;
		t.startRotation = target.transform.localRotation;
	}

	static iTween Launch(GameObject target, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.time = time;
		t.lastRealtime = Time.realtimeSinceStartup;
		return t;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastRealtime : Time.deltaTime;
		lastRealtime = now;
		float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
		float e = t >= 1f ? 1f : ease == EaseType.linear ? t : ease == EaseType.easeInQuad ? t * t : 1f - (float)System.Math.Pow(2, -10 * t);
		if (path == null) transform.localRotation = startRotation * Quaternion.Euler(amount * e);
		else if (isLocal) transform.localPosition = Spline(e);
		else transform.position = Spline(e);
		if (t < 1f) return;
		Destroy(this);
		if (oncomplete != null) (oncompleteTarget != null ? oncompleteTarget : gameObject).SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	// Catmull-Rom point at u (0..1) over the whole path.
	Vector3 Spline(float u)
	{
		int sections = path.Length - 3;
		int i = System.Math.Min((int)(u * sections), sections - 1);
		float s = u * sections - i;
		Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
		return .5f * ((-a + 3f * b - 3f * c + d) * (s * s * s) + (2f * a - 5f * b + 4f * c - d) * (s * s) + (-a + c) * s + 2f * b);
	}
}
