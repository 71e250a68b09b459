using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with no saved prefs, and makes the objects a level holds.</summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Application.LoadLevel (0);
		PlayerPrefs.DeleteAll ();
		Swipe1.levelno = 1;
	}

	protected static GameObject Hidden ()
	{
		var g = new GameObject ();
		g.SetActive (false);
		return g;
	}

	protected static GameObject Thing (string tag)
	{
		var g = new GameObject (tag) { tag = tag };
		g.AddComponent<Collider> ();
		return g;
	}

	protected static GameManager Manager ()
	{
		var gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		gm.levelCompletePanel = Hidden ();
		gm.levelFailedPanel = Hidden ();
		return gm;
	}

	/// <summary>The dog as a level holds it, wired to its GameManager, arrow, buttons and popup.</summary>
	protected static DogScript Dog ()
	{
		var d = Thing ("Player");
		d.AddComponent<Animation> ();
		d.AddComponent<AudioSource> ();
		d.AddComponent<CharacterController> ();
		var dog = d.AddComponent<DogScript> ();
		dog.gameManager = Manager ();
		dog.arrow = new GameObject ("Arrow");
		dog.arrow.AddComponent<LookAt> ().target [0] = dog.gameManager.gameObject;
		dog.sniffButton = Hidden ();
		dog.attackButton = Hidden ();
		dog.UI_inGame = new GameObject ();
		dog.poppup = Hidden ();
		dog.poppupText = new GameObject ().AddComponent<Text> ();
		return dog;
	}

	protected static bool Won (GameManager gm) { return gm.levelCompletePanel.activeSelf; }
	protected static bool Lost (GameManager gm) { return gm.levelFailedPanel.activeSelf; }

	/// <summary>What the game logs while the action runs.</summary>
	protected static string Log (Action action)
	{
		var old = Console.Out;
		var w = new StringWriter ();
		Console.SetOut (w);
		try {
			action ();
		} finally {
			Console.SetOut (old);
		}
		return w.ToString ();
	}

	protected static int Count (string text, string part) { return text.Split (part).Length - 1; }
}
