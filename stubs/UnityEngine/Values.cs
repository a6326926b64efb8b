// Engine stand-in: plain value types, time, screen, log and the other small engine services the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Holds Euler angles only, unlike Unity's x, y, z, w quaternion; identity is all angles
		/// zero.
		/// </summary>
		internal Vector3 euler;
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
		public static readonly Color gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1 };

		public override string ToString ()
		{
			// Unity prints every colour as RGBA with three decimals, while here white and gray
			// print by name.
			return Equals (white) ? "white" : Equals (gray) ? "gray" : "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum ScaleMode { StretchToFill }

	public enum HorizontalWrapMode { Wrap, Overflow }

	public class HideInInspector : Attribute
	{
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public static float Sign (float f)
		{
			return f >= 0 ? 1 : -1;
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static Vector2 insideUnitCircle {
			get {
				double angle = random.NextDouble () * 2 * Math.PI, radius = Math.Sqrt (random.NextDouble ());
				return new Vector2 ((float)(Math.Cos (angle) * radius), (float)(Math.Sin (angle) * radius));
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed, writable 800 x 480, whereas Unity reports the real, read-only
		/// display size.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs "Vibrate", whereas Unity vibrates the device.
		/// </summary>
		public static void Vibrate ()
		{
			Debug.Log ("Vibrate");
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static bool isLoadingLevel { get { return Engine.pending != null; } }

		public static void LoadLevel (string name)
		{
			if (Engine.scenes.ContainsKey (name))
				Engine.Request (name);
			else
				Debug.LogError ("Scene '" + name + "' is not registered");
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit ()
		{
			Debug.Log ("Quit");
			Engine.quit = true;
		}
	}

	public class Texture : Object
	{
		public Texture (string name)
		{
			this.name = name;
		}
	}

	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public static class GUI
	{
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode)
		{
			Debug.Log ("GUI: " + image.name + " drawn over " + position.width + "x" + position.height + " at " + position.x + "," + position.y);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly System.Collections.Generic.SortedDictionary<string, bool> bools = new System.Collections.Generic.SortedDictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}
	}

	public class Renderer : Behaviour
	{
	}
}
