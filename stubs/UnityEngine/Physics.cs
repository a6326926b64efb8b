// Engine stand-in: plain box physics (trigger and collision messages, ray casts), input and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>
		/// Every collider is an axis-aligned box of this size, centred on the object's position and
		/// ignoring rotation; in Unity the base Collider has no size, and shapes come from
		/// subclasses such as BoxCollider.
		/// </summary>
		public Vector3 size = new Vector3 (1, 1, 1);

		internal bool Overlaps (Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs (a.x - b.x) * 2 < size.x + o.size.x && Math.Abs (a.y - b.y) * 2 < size.y + o.size.y && Math.Abs (a.z - b.z) * 2 < size.z + o.size.z;
		}

		/// <summary>Distance along the ray to this collider's box, or infinity when the ray misses it.</summary>
		internal float Hit (Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z }, s = { size.x, size.y, size.z };
			for (int i = 0; i < 3; i++) {
				float lo = c [i] - s [i] / 2, hi = c [i] + s [i] / 2;
				if (d [i] == 0) {
					if (o [i] < lo || o [i] > hi)
						return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo - o [i]) / d [i], t2 = (hi - o [i]) / d [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	/// <summary>
	/// Only holds values: nothing here moves a body by gravity or forces, unlike Unity's simulated
	/// non-kinematic rigidbodies.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float drag;
		public float mass = 1;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera looks along +Z with a 60 degree vertical field of view.</summary>
		public Ray ScreenPointToRay (Vector3 point)
		{
			float half = Screen.height / 2f, scale = (float)Math.Tan (Math.PI / 6) / half;
			return new Ray { origin = transform.position, direction = new Vector3 ((point.x - Screen.width / 2f) * scale, (point.y - half) * scale, 1) };
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = Live ().OrderBy (c => c.Hit (ray)).FirstOrDefault (c => !float.IsInfinity (c.Hit (ray))) };
			return hit.collider != null;
		}

		static List<Collider> Live ()
		{
			return Engine.components.OfType<Collider> ().Where (c => c.gameObject.activeInHierarchy).ToList ();
		}

		internal static void Step ()
		{
			List<Collider> live = Live ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live [i].Overlaps (live [j]))
						now.Add (Tuple.Create (live [i], live [j]));
			foreach (var p in now.Where (p => !touching.Contains (p)).ToList ())
				Touch (p.Item1, p.Item2, true);
			foreach (var p in touching.Where (p => !now.Contains (p) && live.Contains (p.Item1) && live.Contains (p.Item2)).ToList ())
				if (p.Item1.isTrigger || p.Item2.isTrigger)
					Touch (p.Item1, p.Item2, false);
			touching.Clear ();
			touching.UnionWith (now);
		}

		/// <summary>
		/// Contacts need no Rigidbody here, though Unity sends these messages only when one side
		/// has one. Triggers get no OnTriggerStay, and solid pairs get only OnCollisionEnter, never
		/// Stay or Exit.
		/// </summary>
		static void Touch (Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger) {
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Engine.Send (a.gameObject, message, b);
				Engine.Send (b.gameObject, message, a);
				return;
			}
			Vector3 pa = a.transform.position, pb = b.transform.position;
			ContactPoint[] contact = { new ContactPoint { point = new Vector3 ((pa.x + pb.x) / 2, (pa.y + pb.y) / 2, (pa.z + pb.z) / 2) } };
			Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = contact });
			Engine.Send (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = contact });
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>What the host gives for one frame; the engine clears it at the end of the frame.</summary>
	public static class Input
	{
		public static KeyCode? keyDown;
		public static bool mouseDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			object v;
			return values.TryGetValue (key, out v) && v is int ? (int)v : 0;
		}

		public static float GetFloat (string key)
		{
			object v;
			return values.TryGetValue (key, out v) && v is float ? (float)v : 0f;
		}

		public static string GetString (string key)
		{
			object v;
			return values.TryGetValue (key, out v) ? v as string ?? "" : "";
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}

		/// <summary>Writes every key as a line: key, type letter and value, tab separated.</summary>
		public static void Save (string path)
		{
			File.WriteAllLines (path, values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}

		public static void Load (string path)
		{
			DeleteAll ();
			if (!File.Exists (path))
				return;
			foreach (string[] f in File.ReadAllLines (path).Select (l => l.Split ('\t')).Where (f => f.Length == 3))
				values [f [0]] = f [1] == "i" ? int.Parse (f [2]) : f [1] == "f" ? float.Parse (f [2], CultureInfo.InvariantCulture) : (object)f [2];
		}
	}
}
