// Engine stand-in: a plain replacement for the parts of the Unity engine that the game's scripts use
// (objects, components, the frame loop, coroutines and scene loads), driven by the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; passing a component throws
			// InvalidCastException, whereas Unity would copy the component's whole object.
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object o)
		{
			if (o)
				Engine.doomed.Add (o);
		}

		public static Object FindObjectOfType (Type type)
		{
			return Engine.components.FirstOrDefault (c => type.IsInstanceOfType (c) && c.gameObject.activeInHierarchy);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
			activeSelf = value;
		}

		T Attach<T> (T c) where T : Component
		{
			c.gameObject = this;
			components.Add (c);
			Engine.components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = Attach (new T ());
			// Awake runs at once even on an inactive object, whereas Unity defers Awake on an
			// inactive object until it is activated.
			Engine.Call (c, "Awake");
			return c;
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject g = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components.Skip (1))
				Engine.Call (g.Attach (c.Clone ()), "Awake");
			foreach (Transform child in transform.children)
				child.gameObject.Copy (g.transform);
			return g;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public Component GetComponent (string type)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return default(T);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		internal Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}

	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle;
			// the first step still runs at once, as in Unity.
			Engine.Step (new Engine.Routine { owner = this, it = routine });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Quaternion rotation {
			get { return new Quaternion { euler = eulerAngles }; }
			set { eulerAngles = value.euler; }
		}

		public Vector3 position {
			// Position is the parent's position plus the local offset, ignoring the rotation and
			// scale that Unity's transforms apply.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				if (parentT != null)
					parentT.children.Remove (this);
				parentT = value;
				if (value != null)
					value.children.Add (this);
				position = p;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The frame loop, scenes and object lists that the engine keeps; the host and the tests drive it.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator it;
			internal double wake;
		}

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Component> components = new List<Component> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static string pending;
		static int frame, pendingFrame;
		static double time;

		/// <summary>Clears the whole engine state and builds the given scene.</summary>
		public static void Start (string scene)
		{
			objects.Clear ();
			components.Clear ();
			doomed.Clear ();
			routines.Clear ();
			Physics.touching.Clear ();
			time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			quit = false;
			Load (scene);
		}

		internal static void Request (string scene)
		{
			pending = scene;
			pendingFrame = frame;
		}

		static void Load (string scene)
		{
			foreach (GameObject g in objects.ToArray ())
				if (g.transform.parent == null && !g.kept)
					Kill (g);
			pending = null;
			Application.loadedLevelName = scene;
			scenes [scene] ();
		}

		/// <summary>Takes an object out of the scene so it serves only as an original for Instantiate.</summary>
		public static void Prefab (GameObject g)
		{
			objects.Remove (g);
			components.RemoveAll (g.components.Contains);
			foreach (Transform child in g.transform.children)
				Prefab (child.gameObject);
		}

		static void Kill (Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove (c);
				components.Remove (c);
				routines.RemoveAll (r => r.owner == c);
				return;
			}
			g.transform.parent = null;
			objects.Remove (g);
			foreach (Component c in g.components.ToArray ())
				Kill (c);
			foreach (Transform child in g.transform.children.ToArray ())
				Kill (child.gameObject);
		}

		public static void Run (float seconds)
		{
			for (int i = Mathf.RoundToInt (seconds / 0.02f); i > 0; i--)
				Frame ();
		}

		public static void Frame ()
		{
			frame++;
			// Every frame lasts a fixed 0.02 s of scaled time and runs FixedUpdate exactly once;
			// Unity measures real frame time and may run FixedUpdate zero or several times per
			// frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			for (int i = 0; i < components.Count; i++) {
				MonoBehaviour b = components [i] as MonoBehaviour;
				if (b != null && !b.started && Live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			Broadcast ("FixedUpdate");
			Physics.Step ();
			Broadcast ("Update");
			foreach (Routine r in routines.ToArray ())
				if (r.wake <= time + 1e-6 && routines.Remove (r))
					Step (r);
			Broadcast ("OnGUI");
			foreach (Object o in doomed.ToArray ())
				if (!o.destroyed)
					Kill (o);
			doomed.Clear ();
			if (pending != null && frame > pendingFrame)
				Load (pending);
			Input.keyDown = null;
			Input.mouseDown = false;
			Input.touches = new Touch[0];
		}

		internal static void Step (Routine r)
		{
			try {
				if (!r.it.MoveNext ())
					return;
			} catch (Exception e) {
				Console.WriteLine (e);
				return;
			}
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.wake = time + (wait == null ? 0 : wait.seconds);
			routines.Add (r);
		}

		static bool Live (Behaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Broadcast (string message)
		{
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && Live (b))
					Call (b, message);
			}
		}

		/// <summary>Sends a message to the enabled behaviours of an object that is active in the hierarchy.</summary>
		internal static void Send (GameObject g, string message, object arg)
		{
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour && Live ((Behaviour)c))
					Call (c, message, arg);
		}

		internal static void Call (Component c, string message, object arg = null)
		{
			MonoBehaviour b = c as MonoBehaviour;
			MethodInfo m = b == null ? null : c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				IEnumerator routine = m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null)
					b.StartCoroutine (routine);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}
