// The host's commands: one line in, what the screen shows out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	public const string Help = "commands: load SCENE | wait SECONDS | click OBJECT | send OBJECT METHOD [ARG] | slide OBJECT VALUE | key KEYCODE | drag DX DY | show [OBJECT] | quit (OBJECT: name or path A/B, \"quoted\" with spaces)";

	// Runs one command line and writes the screen after it (show: in detail); false after quit.
	public static bool Run(string line, TextWriter o)
	{
		List<string> a = Split(line);
		if (a.Count == 0)
			return true;
		try
		{
			// A tap, message or slide comes in the next frame, after the Start of what the last command showed.
			switch (a[0])
			{
				case "load": EngineHost.LoadScene(a[1]); break;
				case "wait": EngineHost.Wait(Num(a[1])); break;
				case "click": EngineHost.RunStarts(); Click(Need(a[1])); break;
				case "send": EngineHost.RunStarts(); Send(Need(a[1]), a[2], a.Count > 3 ? string.Join(" ", a.GetRange(3, a.Count - 3)) : null); break;
				case "slide": EngineHost.RunStarts(); Need(a[1]).GetComponent<UISlider>().sliderValue = Num(a[2]); break;
				case "key": EngineHost.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
				case "drag": Drag(Num(a[1]), Num(a[2])); break;
				case "show": Show(a.Count > 1 ? Need(a[1]).transform : null, o, true); return true;
				case "quit": return false;
				default: o.WriteLine(Help); return true;
			}
			// Every command but wait and drag takes one frame.
			if (a[0] != "wait" && a[0] != "drag")
				EngineHost.Step();
		}
		catch (Exception e)
		{
			o.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Show(null, o, false);
		if (EngineHost.QuitRequested)
			o.WriteLine("(the game quit)");
		return !EngineHost.QuitRequested;
	}

	static List<string> Split(string line)
	{
		List<string> a = new List<string>();
		string cur = null;
		bool quoted = false;
		foreach (char ch in line.Trim() + " ")
		{
			if (ch == '"')
			{
				quoted = !quoted;
				cur = cur ?? "";
			}
			else if (ch == ' ' && !quoted)
			{
				if (cur != null)
					a.Add(cur);
				cur = null;
			}
			else
				cur += ch;
		}
		return a;
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// The first active object with that name, or at that path of names ending in it.
	public static GameObject Lookup(string path)
	{
		string[] names = path.Split('/');
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			Transform p = t;
			int i = names.Length - 1;
			for (; i >= 0 && p != null && p.name == names[i]; i--)
				p = p.parent;
			if (i < 0)
				return t.gameObject;
		}
		return null;
	}

	static GameObject Need(string path)
	{
		GameObject go = Lookup(path);
		if (go == null)
			throw new ArgumentException("no active object " + path);
		return go;
	}

	// A tap; on the start scene's uGUI a disabled Button takes none and a Toggle flips.
	static void Click(GameObject go)
	{
		Button b = go.GetComponent<Button>();
		Toggle t = go.GetComponent<Toggle>();
		if (b != null && !b.enabled)
			return;
		if (t != null)
			t.isOn = !t.isOn;
		UICamera.Click(go);
	}

	// SendMessage with the argument turned into the type the receiving method takes.
	static void Send(GameObject go, string method, string arg)
	{
		object v = arg;
		foreach (MonoBehaviour b in Scripts(go))
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				if (arg != null && m.Name == method && m.GetParameters().Length == 1)
					v = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
		go.SendMessage(method, v);
	}

	// The mouse button (and a finger) held at the screen centre and moved by dx, dy over five frames.
	static void Drag(float dx, float dy)
	{
		Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 step = new Vector2(dx / 5f, dy / 5f);
		for (int i = 0; i <= 6; i++)
		{
			EngineHost.SetMouse(p, i < 6);
			EngineHost.SetTouches(i < 6 ? new Touch[] { new Touch(0, p, i > 0 ? step : Vector2.zero) } : new Touch[0]);
			EngineHost.Step();
			p += step;
		}
	}

	// The active objects as a tree in detail, or briefly: a line for each place showing a text, sprite,
	// colour or value (all objects there) and the scene objects hidden at first that are shown now.
	public static void Show(Transform under, TextWriter o, bool full)
	{
		List<string> lines = new List<string>();
		if (under != null)
			Print(under, 0, "", lines, full);
		else
		{
			o.WriteLine("[" + EngineHost.LoadedScene + "]");
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null)
					Print(t, 0, "", lines, full);
		}
		Dictionary<string, string> seen = new Dictionary<string, string>();
		List<string> keys = new List<string>();
		foreach (string l in lines)
		{
			int i = l.IndexOf('\t');
			string k = i < 0 ? l + keys.Count : l.Substring(0, i);
			if (!seen.ContainsKey(k))
			{
				keys.Add(k);
				seen[k] = i < 0 ? l : "  " + k + ":";
			}
			seen[k] += i < 0 ? "" : l.Substring(i + 1);
		}
		foreach (string k in keys)
			o.WriteLine(seen[k]);
		string shown = "";
		foreach (GameObject go in Scenes.Hidden)
			if (go != null && go.activeInHierarchy)
				shown += " " + go.name;
		if (!full && shown.Length > 0)
			o.WriteLine("  shown:" + shown);
	}

	static void Print(Transform t, int depth, string path, List<string> lines, bool full)
	{
		if (!t.gameObject.activeSelf)
			return;
		string s = Describe(t.gameObject, full);
		if (full)
			lines.Add(new string(' ', 2 * depth) + t.name + s);
		else if (s.Length > 0)
			lines.Add(path + t.name + "\t" + s);
		path = depth < 2 ? "" : path.Substring(path.IndexOf('/') + 1);
		foreach (Transform c in t)
			Print(c, depth + 1, path + t.name + "/", lines, full);
	}

	static string Describe(GameObject go, bool full)
	{
		string s = "";
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIWidget w = go.GetComponent<UIWidget>();
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		UISlider slider = go.GetComponent<UISlider>();
		Toggle toggle = go.GetComponent<Toggle>();
		UIButtonMessage button = go.GetComponent<UIButtonMessage>();
		if (label != null && label.text.Length > 0)
			s += " \"" + label.text.Replace("\n", "\\n") + "\"";
		if (text != null && !string.IsNullOrEmpty(text.text))
			s += " \"" + text.text + "\"";
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			s += " [" + sprite.spriteName + "]";
		if (image != null && image.sprite != null)
			s += " [" + image.sprite.name + "]";
		Color c = w != null ? w.color : image != null ? image.color : Color.white;
		if (c != Color.white && (s.Length > 0 || full || c.a > 0 && w != null))
			s += F(" rgba({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
		if (slider != null)
			s += F(" slider {0:0.##}", slider.sliderValue);
		if (toggle != null)
			s += toggle.isOn ? " (on)" : " (off)";
		if (!full)
			return s;
		if (button != null)
			s += " -> " + button.functionName;
		Vector3 p = go.transform.localPosition, r = go.transform.localRotation.eulerAngles;
		if (p != Vector3.zero)
			s += F(" at ({0:0.#},{1:0.#},{2:0.#})", p.x, p.y, p.z);
		if (r != Vector3.zero)
			s += F(" rot ({0:0.#},{1:0.#},{2:0.#})", r.x, r.y, r.z);
		foreach (MonoBehaviour b in Scripts(go))
			if (b.GetType().Assembly == typeof(GameEntry).Assembly)
				s += " <" + b.GetType().Name + ">";
		return s;
	}

	static IEnumerable<MonoBehaviour> Scripts(GameObject go)
	{
		foreach (MonoBehaviour b in go.transform.GetComponentsInChildren<MonoBehaviour>())
			if (b.gameObject == go)
				yield return b;
	}

	static string F(string format, params object[] args)
	{
		return string.Format(CultureInfo.InvariantCulture, format, args);
	}
}
