using System;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scenes with its own commands; each test starts with empty PlayerPrefs.
/// </summary>
public abstract class Game
{
	static Game ()
	{
		Scenes.Register ();
	}

	protected Game ()
	{
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string Do (params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string command in commands)
				Program.Do (command);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>Starts a scene after the main menu has written its first-run defaults.</summary>
	protected static void Open (string scene)
	{
		Engine.Start ("MainMenu");
		Do ("wait 0.02");
		Engine.Start (scene);
		Do ("wait 0.02");
	}

	/// <summary>Starts a level from the level list, past its countdown.</summary>
	protected static GamePlay Level (int level = 1, int car = 1)
	{
		Open ("LevelSelection");
		PlayerPrefs.SetInt ("car", car);
		Do ("press LevelSelection.Level" + level, "wait 3.5");
		return Play;
	}

	protected static GamePlay Play { get { return (GamePlay)UnityEngine.Object.FindObjectOfType (typeof(GamePlay)); } }

	protected static string Drive (float z)
	{
		return Do ("move " + Play.PlayerVehicle.name + " 0 0 " + z);
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	protected static bool Interactable (string name)
	{
		return Find (name).GetComponent<Button> ().interactable;
	}

	protected static bool Active (string name)
	{
		return Find (name) != null;
	}
}
