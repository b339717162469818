// Stand-in for Unity's engine (UnityEngine): the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Scene runs it. Plain code, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal readonly int id = ++lastId;
		static int lastId;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object equals null and tests false, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		/// <summary>Copies an object with its children and components, and wakes the copy.</summary>
		public static Object Instantiate(Object original) { return Scene.Instantiate(original); }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Scene.Destroy(obj); }
		/// <summary>An array of that element type, on active objects only.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.Live())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true, prefab;
		/// <summary>
		/// Any string is accepted here, so a tag that is not defined is simply never matched by
		/// FindWithTag or FindGameObjectsWithTag, unlike Unity, which throws for a tag missing from
		/// its tag manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		/// <summary>Unity 3: this object only; an inactive object gets no calls and no physics and is not found.</summary>
		public bool active { get { return activeSelf; } set { Scene.SetActive(this, value); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			Scene.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public T GetComponentInChildren<T>() where T : class { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : null; }
		/// <summary>This object and its active children, depth first; disabled components count.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Scene.Tree(this, true))
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) found.Add(c as T);
			return found.ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }

		public void SendMessage(string methodName) { Scene.Send(this, false, methodName, Scene.NoArgument, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Scene.Send(this, false, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Scene.Send(this, false, methodName, Scene.NoArgument, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Scene.Send(this, false, methodName, value, options); }
		public void BroadcastMessage(string methodName) { Scene.Send(this, true, methodName, Scene.NoArgument, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { Scene.Send(this, true, methodName, value, SendMessageOptions.RequireReceiver); }

		public static GameObject Find(string name)
		{
			// The name is matched whole, so a name containing '/' only finds an object named
			// exactly so, whereas Unity's Find reads '/' as a path through the hierarchy.
			foreach (GameObject go in Scene.Live()) if (go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Scene.Live()) if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Scene.Live()) if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public ConstantForce constantForce { get { return go.constantForce; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>A disabled behaviour gets no Start, Update, LateUpdate or OnGUI, but still receives messages.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeSelf && !go.prefab) Scene.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Scene.Routine> routines = new List<Scene.Routine>();
		public bool useGUILayout = true;

		/// <summary>Runs to the first yield at once; the rest runs in the frames after.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Scene.Routine r = new Scene.Routine { body = routine, startFrame = Time.frameCount };
			routines.Add(r);
			Scene.Advance(this, r);
			return new Coroutine();
		}
	}

	public sealed class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		/// <summary>Counts scaled time; 0 waits one frame.</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		[NonSerialized] Vector3 localPos, scale = Vector3.one;
		[NonSerialized] Quaternion localRot = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos); }
			set
			{
				if (parentTransform == null) { localPos = value; return; }
				Vector3 s = parentTransform.lossyScale, p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPos = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value.Normalized() : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		/// <summary>Turns about an axis of the object's own.</summary>
		public void Rotate(Vector3 axis, float angle) { localRotation = localRot * Quaternion.AngleAxis(angle, axis); }
	}
}
