/*
 * Reads typed commands and turns them into engine frames, input, reflected calls or a printout of
 * the scene. Main registers the scene builders, restores saved preferences, starts at "Splash" and
 * loops until Do returns false, input ends or Engine.quit is set, then saves the preferences.
 * Input commands only set Input fields, and the frame run after them reads those fields and then
 * clears them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program: plays the engine's part, loading the first scene and running frames from typed commands.
/// </summary>
public static class Program
{
	public const string PrefsFile = "playerprefs.txt";

	static void Main ()
	{
		Scenes.Register ();
		// Loaded before the first scene is built, so Awake and Start in Splash already see the
		// saved values.
		PlayerPrefs.Load (PrefsFile);
		Engine.Start ("Splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null && Do (line)) {
		}
		PlayerPrefs.Save (PrefsFile);
	}

	static float Number (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs one command; false when it is "quit".</summary>
	public static bool Do (string line)
	{
		string[] a = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (a.Length == 0 ? "" : a [0]) {
		case "":
			return true;
		case "quit":
			return false;
		case "wait":
			// "wait 1" runs 50 frames of 0.02 s each and returns without the extra frame below.
			Engine.Run (Number (a [1]));
			return true;
		case "press":
			// "press soundControll.muteSound" gives type soundControll and method muteSound with
			// no arguments; a third word becomes the single int argument, so at most one argument
			// can be passed.
			Press (a [1].Split ('.'), a.Length > 2 ? new object[] { int.Parse (a [2]) } : new object[0]);
			break;
		case "key":
			Input.keyDown = (KeyCode)Enum.Parse (typeof(KeyCode), a [1]);
			break;
		case "tap":
			Input.mouseDown = true;
			Input.mousePosition = new Vector3 (Number (a [1]), Number (a [2]), 0);
			break;
		case "swipe":
			// On the 800 x 480 screen the touch starts at 400,240, and "swipe -100" ends it at
			// 300,240 on the next frame.
			Vector2 centre = new Vector2 (Screen.width / 2f, Screen.height / 2f);
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = centre } };
			// The Began touch needs its own frame because Frame clears Input.touches at its end.
			Engine.Frame ();
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (centre.x + Number (a [1]), centre.y) } };
			break;
		case "move":
			GameObject g = GameObject.Find (a [1]);
			if (g == null) {
				Console.WriteLine ("No active object named " + a [1]);
				return true;
			}
			g.transform.position = new Vector3 (Number (a [2]), Number (a [3]), Number (a [4]));
			break;
		case "show":
			foreach (GameObject root in Engine.objects.Where (o => o.transform.parent == null).ToList ())
				Show (root.transform, "");
			return true;
		default:
			Console.WriteLine ("Commands: wait S, press Type.method [n], key Escape, tap X Y, swipe DX, move NAME X Y Z, show, quit");
			return true;
		}
		Engine.Frame ();
		return true;
	}

	static void Press (string[] name, object[] args)
	{
		// The type name is looked up in the assembly that holds GamePlay.
		Type type = typeof(GamePlay).Assembly.GetType (name [0]);
		Component c = type == null ? null : (Component)UnityEngine.Object.FindObjectOfType (type);
		MethodInfo m = c == null ? null : type.GetMethod (name [1]);
		if (m == null) {
			Console.WriteLine ("No active " + name [0] + " with a public method " + name [1]);
			return;
		}
		try {
			// A method that returns IEnumerator runs as a coroutine: up to its first yield now,
			// and the rest on later frames.
			IEnumerator routine = m.Invoke (c, args) as IEnumerator;
			if (routine != null)
				((MonoBehaviour)c).StartCoroutine (routine);
		} catch (TargetInvocationException e) {
			Console.WriteLine (e.InnerException);
		}
	}

	/// <summary>
	/// Prints one line per active object, with children indented two spaces deeper; an inactive
	/// object hides its whole subtree, such as the hidden QuitWarning.
	/// </summary>
	static void Show (Transform t, string indent)
	{
		GameObject g = t.gameObject;
		if (!g.activeSelf)
			return;
		string line = indent + g.name;
		Text text = g.GetComponent<Text> ();
		Image image = g.GetComponent<Image> ();
		Button button = g.GetComponent<Button> ();
		Slider slider = g.GetComponent<Slider> ();
		Animator animator = g.GetComponent<Animator> ();
		if (text != null)
			line += " \"" + text.text + "\"";
		if (image != null)
			line += " [image " + (image.overrideSprite ? image.overrideSprite.name : "-") + ", " + image.color + (image.enabled ? "" : ", off") + "]";
		if (button != null)
			line += button.interactable ? " [button]" : " [button, not interactable]";
		if (slider != null)
			line += " [slider " + slider.value + " of " + slider.maxValue + "]";
		if (g.GetComponent<Rigidbody> () != null)
			line += " [rigidbody]";
		if (animator != null)
			line += " [animator" + (animator.enabled ? "" : " off") + string.Concat (animator.bools.Select (p => " " + p.Key + "=" + p.Value)) + "]";
		Console.WriteLine (line);
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}
}
