// Stand-in for the Unity engine: objects, components, game objects, transforms, coroutines and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's object model in memory: a dead object compares equal to null, Destroy queues
	/// objects on EngineHost.doomed for Kill to finish, and the Find methods search
	/// EngineHost.scene. Instantiate copies a GameObject tree and uses reflection to point copied
	/// fields, arrays and List&lt;&gt; fields at the copies. GameObject.Change snapshots
	/// activeInHierarchy for a subtree, applies a change, then sends Awake, OnEnable or OnDisable
	/// through On and Off to objects whose state flipped; SetActive and SetParent both go through
	/// it. Coroutines start here, and EngineHost.Step resumes them once per frame.
	/// </summary>
	public class Object
	{
		internal bool dead;
		string nm;
		public virtual string name { get { return nm; } set { nm = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (a is null) return b is null || b.dead;
			if (b is null) return a.dead;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && dead; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		// Destroyed at the end of the frame in which t seconds (scaled) have passed.
		public static void Destroy(Object obj, float t) { EngineHost.doomed.Add((obj, Time.t + t)); }
		public static void DontDestroyOnLoad(Object target) { ((target as GameObject) ?? ((Component)target).go).ddol = true; }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		// Copies the object's whole tree with its components; references into the tree point at the copies.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = (original as GameObject) ?? (original as Component)?.go;
			if (src is null)
			{
				Object o = (Object)((Object)original).MemberwiseClone();
				o.name = original.name + "(Clone)";
				return (T)o;
			}
			var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			var gos = new List<GameObject>();
			src.Collect(gos);
			foreach (GameObject g in gos)
			{
				var n = new GameObject(g);
				map[g] = n;
				foreach (Component c in g.components)
				{
					var k = (Component)c.MemberwiseClone();
					k.go = n;
					k.awoken = k.started = false;
					if (k is MonoBehaviour m) m.routines = new List<Coroutine>();
					if (k is Transform t) n.tr = t;
					n.components.Add(k);
					map[c] = k;
				}
			}
			foreach (Object k in map.Values.ToArray()) if (k is Component) Repoint(k, map);
			var root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			root.tr.parentT = null;
			root.tr.lp = src.tr.position;
			root.tr.lr = src.tr.rotation;
			root.tr.ls = src.tr.lossy;
			var copies = gos.Select(g => (GameObject)map[g]).ToList();
			EngineHost.scene.AddRange(copies);
			foreach (GameObject n in copies) if (n.activeInHierarchy) GameObject.On(n);
			return (T)map[original];
		}

		static void Repoint(Object k, Dictionary<object, Object> map)
		{
			for (Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(k);
					Object r;
					if (v is Object o) { if (map.TryGetValue(o, out r)) f.SetValue(k, r); }
					else if (v is Array a)
					{
						var b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out r)) b.SetValue(r, i);
						f.SetValue(k, b);
					}
					else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var n = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) n.Add(e is Object eo && map.TryGetValue(eo, out r) ? r : e);
						f.SetValue(k, n);
					}
				}
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity, which sends it to a script whose Awake
		/// ran when the script or its object is destroyed.
		/// </summary>
		internal static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				if (g.dead) return;
				var l = new List<GameObject>();
				g.Collect(l);
				foreach (GameObject x in l) if (x.activeInHierarchy) GameObject.Off(x);
				foreach (GameObject x in l)
				{
					x.dead = true;
					foreach (Component c in x.components) c.dead = true;
					EngineHost.scene.Remove(x);
				}
				g.tr.parentT?.children.Remove(g.tr);
			}
			else if (o is Component c)
			{
				if (c.dead) return;
				if (c is MonoBehaviour m)
				{
					if (m.awoken && m.enabled && c.go.activeInHierarchy && c.go.inScene) EngineHost.Call(m, "OnDisable");
					m.StopAllCoroutines();
				}
				c.dead = true;
				c.go.components.Remove(c);
			}
			else if (!(o is null)) o.dead = true;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>()
		{
			var l = new List<GameObject>();
			go.Collect(l);
			return l.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && awoken && go.activeInHierarchy && go.inScene) EngineHost.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine>();

		// Runs to the first yield at once; the rest is resumed by EngineHost.Step.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { e = routine, owner = this };
			routines.Add(c);
			EngineHost.routines.Add(c);
			c.Next();
			return c;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.Methods(GetType(), methodName).First(x => x.GetParameters().Length == 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(Coroutine routine) { routine.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal double due;
		internal int frame;
		internal bool done;

		internal void Resume()
		{
			if (!done && frame < EngineHost.frame && Time.t >= due) Next();
		}
		// yield return null waits a frame, WaitForSeconds waits scaled time; anything else waits a frame.
		internal void Next()
		{
			frame = EngineHost.frame;
			bool more;
			try { more = e.MoveNext(); }
			catch (Exception x) { Debug.LogError(x); more = false; }
			if (!more) { Stop(); return; }
			// Unity waits until a yielded Coroutine has finished, but this stub waits only one
			// frame for it, as for any value other than WaitForSeconds.
			due = e.Current is WaitForSeconds w ? Time.t + w.seconds : 0;
		}
		internal void Stop()
		{
			done = true;
			EngineHost.routines.Remove(this);
			owner.routines.Remove(this);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool self = true, inScene = true, ddol;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			tr = new Transform { go = this };
			components.Add(tr);
			EngineHost.scene.Add(this);
		}
		internal GameObject(GameObject s)
		{
			name = s.name;
			layer = s.layer;
			tag = s.tag;
			self = s.self;
		}

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (tr.parentT is null || tr.parentT.go.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }

		public void SetActive(bool value)
		{
			if (value != self) Change(this, () => self = value);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.go = this;
			components.Add(c);
			if (activeInHierarchy && inScene)
			{
				c.awoken = true;
				if (c is MonoBehaviour m)
				{
					EngineHost.Call(m, "Awake");
					if (m.enabled) EngineHost.Call(m, "OnEnable");
				}
			}
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return EngineHost.scene.Find(g => g.activeInHierarchy && g.name == name); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		// Calls methodName (any access, no or one parameter) on every script of an active object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.dead) continue;
					MethodInfo[] ms = EngineHost.Methods(c.GetType(), methodName);
					MethodInfo m = ms.FirstOrDefault(x => value != null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						?? ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault();
					if (m == null) continue;
					got = true;
					EngineHost.Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void Collect(List<GameObject> l)
		{
			l.Add(this);
			foreach (Transform c in tr.children) c.go.Collect(l);
		}

		// Applies a change and sends Awake/OnEnable/OnDisable to objects whose activeInHierarchy it flipped.
		internal static void Change(GameObject g, Action act)
		{
			var l = new List<GameObject>();
			g.Collect(l);
			List<bool> was = l.ConvertAll(x => x.activeInHierarchy);
			act();
			for (int i = 0; i < l.Count; i++)
				if (l[i].activeInHierarchy != was[i])
				{
					if (was[i]) Off(l[i]);
					else On(l[i]);
				}
		}
		internal static void On(GameObject g)
		{
			if (!g.inScene) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.dead || !g.activeInHierarchy) continue;
				bool first = !c.awoken;
				c.awoken = true;
				if (!(c is MonoBehaviour m)) continue;
				if (first) EngineHost.Call(m, "Awake");
				if (m.enabled) EngineHost.Call(m, "OnEnable");
			}
		}
		// Unity stops an object's coroutines when it goes inactive.
		internal static void Off(GameObject g)
		{
			if (!g.inScene) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m)
				{
					if (m.awoken && m.enabled) EngineHost.Call(m, "OnDisable");
					m.StopAllCoroutines();
				}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		internal Vector3 lossy { get { return parentT is null ? ls : Vector3.Scale(parentT.lossy, ls); } }

		// World = parent's world position + parent's world rotation * (parent's world scale * local).
		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.Point(lp); }
			set { lp = parentT is null ? value : Vector3.Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossy); }
		}
		internal Vector3 Point(Vector3 v) { return position + rotation * Vector3.Scale(lossy, v); }
		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		// Keeps the world position, rotation and scale, as Unity does.
		public void SetParent(Transform parent)
		{
			Vector3 wp = position, ws = lossy;
			Quaternion wr = rotation;
			GameObject.Change(go, () =>
			{
				parentT?.children.Remove(this);
				parentT = parent;
				parent?.children.Add(this);
				position = wp;
				rotation = wr;
				ls = parent is null ? ws : Vector3.Div(ws, parent.lossy);
			});
		}

		public int childCount { get { return children.Count; } }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children match, and a name containing slashes is not read as a path, unlike
		/// Unity's Transform.Find, which walks down the hierarchy.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
