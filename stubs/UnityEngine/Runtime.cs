// Stand-in for the Unity engine: the host API (frames, scenes, input), Time, Application, Screen, Input, PlayerPrefs, Resources, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	// What a host (the example, the tests) drives the engine with.
	public static class EngineHost
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object o, double due)> doomed = new List<(Object, double)>();
		internal static string pending;
		internal static int frame;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static bool QuitRequested;
		public static string LoadedScene { get; private set; } = "";

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		// Takes the object out of the scene (and out of its parent): it becomes an asset that Resources.Load returns.
		// Build it under an inactive parent if its scripts' Awake must not run.
		public static void RegisterPrefab(string path, Object asset)
		{
			prefabs[path] = asset;
			GameObject g = (asset as GameObject) ?? (asset as Component)?.go;
			if (g is null) return;
			var l = new List<GameObject>();
			g.Collect(l);
			foreach (GameObject x in l) { x.inScene = false; scene.Remove(x); }
			g.tr.parent = null;
		}

		// Destroys all but DontDestroyOnLoad objects and builds the scene at once.
		// Application.LoadLevel only asks for it: it happens at the start of the next Step.
		public static void LoadScene(string name)
		{
			foreach (GameObject g in scene.ToArray()) if (g.tr.parentT is null && !g.ddol) Object.Kill(g);
			LoadedScene = name;
			pending = null;
			Time.lvl = Time.t;
			Action build;
			if (scenes.TryGetValue(name, out build)) build();
			else Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Step(float dt = 1f / 30f)
		{
			frame++;
			Time.rt += dt;
			Time.dt = dt * Time.timeScale;
			Time.t += Time.dt;
			Time.sdt = frame == 1 ? Time.dt : Time.sdt + (Time.dt - Time.sdt) * 0.2f;
			if (pending != null) LoadScene(pending);
			RunStarts();
			foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");
			foreach (Coroutine c in routines.ToArray()) c.Resume();
			foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "LateUpdate");
			foreach (var d in doomed.ToArray())
				if (d.due <= Time.t) { doomed.Remove(d); Object.Kill(d.o); }
			Input.up.Clear();
		}

		// Start of each live script that has not started yet; the host runs it before a frame's input too.
		public static void RunStarts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in Live())
					if (!b.started) { b.started = again = true; Call(b, "Start"); }
			}
		}

		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 30f - 1e-3f); n > 0; n--) Step();
		}

		public static void KeyUp(KeyCode key) { Input.up.Add(key); }
		public static void SetMouse(Vector3 position, bool button0) { Input.mouse = position; Input.button0 = button0; }
		public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) Object.Kill(g);
			routines.Clear();
			doomed.Clear();
			pending = null;
			frame = 0;
			Time.t = Time.rt = Time.lvl = 0;
			Time.dt = Time.sdt = 0;
			Time.timeScale = 1;
			Input.up.Clear();
			Input.mouse = Vector3.zero;
			Input.button0 = false;
			Input.touchList = new Touch[0];
			LoadedScene = "";
			QuitRequested = false;
		}

		// Enabled scripts on active objects, checked as each is reached.
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && !b.dead && b.awoken && b.enabled && g.inScene && g.activeInHierarchy) yield return b;
		}

		// Methods of that name with no or one parameter, any access, most derived first.
		internal static MethodInfo[] Methods(Type t, string name)
		{
			MethodInfo[] r;
			if (!methods.TryGetValue((t, name), out r))
			{
				var l = new List<MethodInfo>();
				for (Type x = t; x != null; x = x.BaseType)
					l.AddRange(x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(t, name)] = r = l.ToArray();
			}
			return r;
		}

		// A life-cycle message; one returning IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Methods(b.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null && Invoke(m, b, null) is IEnumerator e) b.StartCoroutine(e);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception x) { Debug.LogError(x is TargetInvocationException ? x.InnerException : x); return null; }
		}
	}

	public static class Time
	{
		internal static double t, rt, lvl;
		internal static float dt, sdt;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get { return dt; } }
		public static float smoothDeltaTime { get { return sdt; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static float timeSinceLevelLoad { get { return (float)(t - lvl); } }
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { Chinese = 6, English = 10 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get { return EngineHost.LoadedScene; } }
		public static bool isLoadingLevel { get { return EngineHost.pending != null; } }
		public static void LoadLevel(string name) { EngineHost.pending = name; }
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
	}

	public enum KeyCode { Escape = 27, A = 97, B = 98, I = 105, K = 107, L = 108, M = 109, N = 110, P = 112 }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition) { this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; }
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool button0;
		internal static Touch[] touchList = new Touch[0];
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && button0; }
	}

	// A JSON file of key -> int or string, path from PLAYERPREFS_PATH (default playerprefs.json), written on each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d;
		static string loaded;
		static Dictionary<string, object> D
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";
				if (d != null && loaded == p) return d;
				loaded = p;
				d = new Dictionary<string, object>();
				if (File.Exists(p))
					foreach (JsonProperty e in JsonDocument.Parse(File.ReadAllText(p)).RootElement.EnumerateObject())
						d[e.Name] = e.Value.ValueKind == JsonValueKind.Number ? e.Value.GetInt32() : (object)e.Value.GetString();
				return d;
			}
		}
		static void Write() { File.WriteAllText(loaded, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping })); }

		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return D.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return D.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { D[key] = value; Write(); }
		public static void SetString(string key, string value) { D[key] = value; Write(); }
		public static void DeleteAll() { D.Clear(); Write(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		// A registered prefab; else Resources/<path>.json or .txt beside the program as a TextAsset;
		// else a placeholder clip for a path under audio/; else null.
		public static Object Load(string path)
		{
			Object o;
			if (EngineHost.prefabs.TryGetValue(path, out o)) return o;
			string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".json", ".txt" })
				if (File.Exists(f + ext)) return new TextAsset(File.ReadAllText(f + ext)) { name = Path.GetFileName(path) };
			if (path.StartsWith("audio/", StringComparison.OrdinalIgnoreCase)) return new AudioClip { name = path };
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message?.ToString() ?? "Null"); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { } // there is no scene view to draw in
	}
}
