// Stand-in for Unity's engine (UnityEngine): the player loop that Unity runs and the scripts cannot see.
// Not a Unity class: the example and the tests build a scene with Load and Prefab, then Run frames.
// Plain code, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		public const float FixedStep = 1f / 60f;
		internal static readonly object NoArgument = new object();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> toWake = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int loading;
		/// <summary>The scenes that Application.LoadLevelAdditiveAsync builds, by name.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

		internal class Routine
		{
			public IEnumerator body;
			public int startFrame;
			public double until;
		}

		/// <summary>Builds objects as a scene load does: they wake (Awake, OnEnable) once all are built.</summary>
		public static void Load(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading == 0) WakePending();
		}

		/// <summary>Takes an object and its children out of the running scene: what Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go, false))
			{
				g.prefab = true;
				objects.Remove(g);
				toWake.Remove(g);
			}
			return go;
		}

		/// <summary>Ends the scene: every object is destroyed, and the engine starts afresh.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			toWake.Clear();
			toDestroy.Clear();
			levels.Clear();
			Time.Reset();
			Random.seed = 0;
			Input.Reset();
			Physics.Reset();
			GUI.drawn.Clear();
			Debug.errors.Clear();
		}

		/// <summary>Runs frames: Starts, physics, Update, coroutines, LateUpdate, OnGUI, then the Destroys.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.NextFrame();
				WakePending();
				foreach (MonoBehaviour b in Behaviours())
					if (b.awoken && !b.started && b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
				// Physics steps once per frame with that frame's Time.deltaTime, and FixedUpdate
				// is never sent, whereas Unity steps at a fixed rate and calls FixedUpdate before
				// each step.
				if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
				Each("Update");
				foreach (MonoBehaviour b in Behaviours())
					foreach (Routine r in b.routines.ToArray())
						if (Alive(b) && b.routines.Contains(r) && r.startFrame < Time.frameCount && Time.exactTime >= r.until) Advance(b, r);
				Each("LateUpdate");
				GUI.BeginFrame();
				// OnGUI runs once per frame here, while Unity calls it once per GUI event, at
				// least a layout and a repaint pass each frame.
				Each("OnGUI");
				GUI.EndFrame();
				foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
				toDestroy.Clear();
			}
		}
		public static void RunSeconds(float seconds) { Run((int)Math.Round(seconds / FixedStep)); }

		/// <summary>As the player quits: OnApplicationQuit, then PlayerPrefs saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && Alive(b)) Call(b, message);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeSelf && !go.destroyed).ToArray(); }
		static MonoBehaviour[] Behaviours() { return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray(); }
		static bool Alive(Component c) { return !c.destroyed && !c.go.destroyed && c.go.activeSelf && !c.go.prefab; }

		/// <summary>The object and all below it; activeOnly leaves out inactive children.</summary>
		internal static List<GameObject> Tree(GameObject root, bool activeOnly)
		{
			List<GameObject> all = new List<GameObject> { root };
			foreach (Transform child in root.transform.children)
				if (!child.go.destroyed && (!activeOnly || child.go.activeSelf)) all.AddRange(Tree(child.go, activeOnly));
			return all;
		}

		internal static void Add(GameObject go)
		{
			objects.Add(go);
			toWake.Add(go);
			if (loading == 0) WakePending();
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && loading == 0 && !c.go.prefab && c.go.activeSelf && !toWake.Contains(c.go)) Wake(mb);
		}

		static void WakePending()
		{
			while (toWake.Count > 0)
			{
				GameObject go = toWake[0];
				toWake.RemoveAt(0);
				if (go.activeSelf && !go.destroyed && !go.prefab)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && mb.go.activeSelf) Call(mb, "OnEnable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value) return;
			if (!value) Disable(go);
			go.activeSelf = value;
			if (value && !go.prefab && !go.destroyed)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) Call(mb, "OnEnable");
				}
		}

		/// <summary>OnDisable, and the object's coroutines stop, as on deactivation.</summary>
		static void Disable(GameObject go)
		{
			if (!go.activeSelf || go.prefab) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				mb.routines.Clear();
				if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
			}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// No OnDestroy is sent here, for a lone component or a whole object, while Unity
				// calls OnDestroy on each awoken behaviour it destroys.
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && ((MonoBehaviour)c).enabled && c.go.activeSelf) Call((MonoBehaviour)c, "OnDisable");
				c.go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (GameObject g in Tree(go, false))
			{
				Disable(g);
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent = null;
		}

		internal static Object Instantiate(Object original)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.go : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy;
			loading++;
			try
			{
				copy = Copy(source, null, copies);
				foreach (KeyValuePair<Object, Object> pair in copies.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
				copy.name = source.name + "(Clone)";
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
			}
			finally { loading--; }
			if (loading == 0) WakePending();
			return asComponent != null ? copies[asComponent] : copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.go = go;
				go.components.Add(made);
				copies[c] = made;
			}
			foreach (Transform child in source.transform.children.ToArray())
				if (!child.go.destroyed) Copy(child.go, go.transform, copies);
			return go;
		}

		/// <summary>What Unity keeps: the engine's own state, and a script's public or [SerializeField] fields.
		/// References to objects inside the original point at their copies.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					// Only arrays get a copy of their own here: a List or a serializable class
					// object is the same instance in the original and the copy, and a Dictionary
					// is copied by reference too, whereas Unity gives the copy its own serialized
					// lists and classes and does not copy types it cannot serialize.
					f.SetValue(to, Remap(f.GetValue(from), copies));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object o = value as Object;
			if ((object)o != null) { Object c; return copies.TryGetValue(o, out c) ? c : o; }
			Array a = value as Array;
			if (a == null) return value;
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), copies), i);
			return a;
		}

		/// <summary>Every method of that name on the class or a base class, public or not, most derived first.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methods[key] = list.ToArray();
		}

		/// <summary>Calls the method on one behaviour: 0 when it has none, 1 when called, -1 when no form of it
		/// takes the argument as it is (no conversion: a float does not reach an int).</summary>
		internal static int Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo[] all = Methods(mb.GetType(), name);
			if (all.Length == 0) return 0;
			MethodInfo m = null;
			if (arg != NoArgument)
				m = all.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, arg));
			if (m == null) m = all.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": no form of it takes "
					+ (arg == NoArgument ? "no argument" : arg == null ? "null" : "a " + arg.GetType().Name), mb);
				return -1;
			}
			try
			{
				IEnumerator routine = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString(), mb); }
			return 1;
		}
		internal static int Call(MonoBehaviour mb, string name) { return Call(mb, name, NoArgument); }

		static bool Fits(Type parameter, object arg) { return arg == null ? !parameter.IsValueType : parameter.IsInstanceOfType(arg); }

		/// <summary>SendMessage and BroadcastMessage: every behaviour of the object (and all below it), disabled
		/// ones too; inactive objects get nothing.</summary>
		internal static void Send(GameObject target, bool broadcast, string name, object arg, SendMessageOptions options)
		{
			bool received = false;
			if (target.activeSelf && !target.prefab && !target.destroyed)
				foreach (GameObject go in broadcast ? Tree(target, true) : new List<GameObject> { target })
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
						if (!mb.destroyed && Call(mb, name, arg) != 0) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + name + " has no receiver!", target);
		}

		internal static void Advance(MonoBehaviour mb, Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString(), mb); more = false; }
			if (!more) { mb.routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.startFrame = Time.frameCount;
			// Any other yielded value, a Coroutine from StartCoroutine included, resumes the
			// routine the next frame, whereas Unity holds a routine that yields a Coroutine until
			// that one ends.
			r.until = wait != null ? Time.exactTime + wait.seconds - 1e-6 : 0;
		}
	}
}
