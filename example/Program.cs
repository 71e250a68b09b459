// The engine's part, and no more: makes the objects that each scene holds, wired as the scripts
// expect, runs frames, delivers the player's taps and the trigger messages that the moves cause, and
// makes the level that LoadLevel asks for. The game's own logic is all in the scripts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main ()
	{
		for (int i = 0; i < 3; i++) {
			Menu ();
			var gm = Manager ();
			if (Application.loadedLevel == 1) Chase (gm);
			if (Application.loadedLevel == 2) Crane (gm);
			if (Application.loadedLevel == 3) Bomb (gm);
			Console.WriteLine ("== Level " + Application.loadedLevel + (gm.levelCompletePanel.activeSelf ? " complete" : " failed"));
			Application.LoadLevel (0);
		}
		Menu ();
	}

	static GameObject Make (string name, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject (name) { tag = tag };
		g.SetActive (active);
		return g;
	}

	static GameObject Solid (string name, string tag, float x, float z)
	{
		var g = Make (name, tag);
		g.AddComponent<Collider> ();
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	static GameObject Panel (string name)
	{
		var g = Make (name);
		g.AddComponent<ActivateOnEnable> ();
		g.AddComponent<EasyTween> ().panel = Make (name + "Content", active: false);
		return g;
	}

	static void Menu ()
	{
		Console.WriteLine ("== Main menu");
		var m = Make ("MainMenu");
		m.AddComponent<AudioSource> ();
		var menu = m.AddComponent<MainMenuController> ();
		menu.loading = Make ("Loading", active: false);
		menu.MMPanel = new[] { Panel ("MMPanel") };
		menu.LSPanel = new[] { Panel ("LSPanel") };
		menu.levelsButt = new[] { Make ("Level1"), Make ("Level2"), Make ("Level3") };
		var strip = Make ("LevelStrip").AddComponent<Swipe1> ();
		strip.mainMenu = menu;
		Engine.Run (0.5f);
		Console.WriteLine ("LevelsUnlocked: " + menu.maxLevelsUnlocked);
		if (menu.maxLevelsUnlocked > 3) return;
		menu.PlayButton ();
		menu.addscall ();
		for (int i = 0; i < 3; i++)
			strip.OnSwipe (1);
		Console.WriteLine ("Level select shows level " + Swipe1.levelno);
		menu.LoadLevel ();
	}

	static GameManager Manager ()
	{
		var gm = Make ("GameManager").AddComponent<GameManager> ();
		gm.levelCompletePanel = Make ("LevelComplete", active: false);
		gm.levelFailedPanel = Make ("LevelFailed", active: false);
		return gm;
	}

	static DogScript Dog (GameManager gm)
	{
		var d = Solid ("Dog", "Player", 0, 0);
		d.AddComponent<Animation> ();
		d.AddComponent<AudioSource> ();
		d.AddComponent<CharacterController> ();
		var dog = d.AddComponent<DogScript> ();
		dog.gameManager = gm;
		dog.arrow = Make ("Arrow");
		dog.arrow.AddComponent<LookAt> ().target [0] = gm.gameObject;
		dog.sniffButton = Make ("SniffButton");
		dog.attackButton = Make ("AttackButton", active: false);
		dog.UI_inGame = Make ("UI_inGame");
		dog.poppup = Make ("Popup", active: false);
		dog.poppupText = dog.poppup.AddComponent<Text> ();
		return dog;
	}

	/// <summary>Frames run, with the player's part before each, until the GameManager ends the level.</summary>
	static void Play (GameManager gm, Action player)
	{
		while (!gm.levelCompletePanel.activeSelf && !gm.levelFailedPanel.activeSelf) {
			player ();
			Engine.Frame ();
		}
	}

	static void Walk (Transform t, Transform to, float speed)
	{
		t.LookAt (to);
		t.Translate (0, 0, speed * Time.deltaTime);
	}

	static float Distance (Component a, GameObject b) { return Vector3.Distance (a.transform.position, b.transform.position); }

	/// <summary>The physics' part: a mover is told as it enters, stays in and leaves the others' enabled colliders.</summary>
	static HashSet<(Component, GameObject)> inside = new HashSet<(Component, GameObject)> ();
	static void Touch (Component mover, float reach, params GameObject[] others)
	{
		foreach (var o in others) {
			bool now = o.activeInHierarchy && o.collider.enabled && Distance (mover, o) < reach;
			if (now && inside.Add ((mover, o)))
				mover.SendMessage ("OnTriggerEnter", o.collider);
			if (now)
				mover.SendMessage ("OnTriggerStay", o.collider);
			else if (inside.Remove ((mover, o)))
				mover.SendMessage ("OnTriggerExit", o.collider);
		}
	}

	/// <summary>Level 1: the dog sniffs out the thief, who runs his waypoints, and bites him.</summary>
	static void Chase (GameManager gm)
	{
		var dog = Dog (gm);
		dog.arrow.SetActive (false);
		var thief = Solid ("Thief", "TargetItem", 0, 20);
		thief.AddComponent<Animation> ();
		thief.AddComponent<Rigidbody> ();
		var run = thief.AddComponent<EnemyRun> ();
		run.enabled = false;
		run.gameManager = gm;
		var waypoints = new[] { Solid ("Waypoint1", "Waypoint", 30, 40), Solid ("Waypoint2", "Waypoint", -30, 40) };
		run.waypoints = Array.ConvertAll (waypoints, w => w.transform);
		dog.poppup.AddComponent<AutoDisable> ();
		// The popup hides itself after 3 s; the player reads it before the chase.
		Play (gm, () => {
			if (dog.poppup.activeSelf)
				return;
			if (Distance (dog, thief) > 1.5f)
				Walk (dog.transform, thief.transform, 8);
			else if (dog.attackButton.activeSelf)
				dog.Attack ();
			else if (!dog.isSniffing)
				dog.Sniff ();
			Touch (dog, 2, thief);
			Touch (run, 1, waypoints);
		});
	}

	/// <summary>Level 2: the stick takes the crane over the container, picks it up and unloads it in the drop zone.</summary>
	static void Crane (GameManager gm)
	{
		var crane = Make ("Crane").AddComponent<CraneControl> ();
		crane.gameObject.AddComponent<Animation> ();
		crane.gameManager = gm;
		crane.leftStick = Make ("Stick").AddComponent<TouchController> ();
		crane.hook = Make ("Hook");
		crane.hook.transform.parent = crane.transform;
		crane.container = Solid ("Container", "ContainerToPick", 40, 0);
		var dropZone = Solid ("DropZone", "ContainerDropZone", 120, 0);
		crane.pickupButton = Make ("PickupButton");
		crane.unloadButton = Make ("UnloadButton", active: false);
		Play (gm, () => {
			var goal = crane.unloadButton.activeSelf ? dropZone : crane.container;
			float dx = crane.transform.position.x - goal.transform.position.x;
			crane.leftStick.vertical = Math.Clamp (dx / 10, -1, 1);
			if (Math.Abs (dx) < 1 && goal == dropZone)
				crane.Unload ();
			else if (Math.Abs (dx) < 1)
				crane.PickContainer ();
			Touch (crane, 3, crane.container, dropZone);
		});
	}

	/// <summary>Level 3: the dog runs to the bomb, the policeman walks to it and the player holds defuse.</summary>
	static void Bomb (GameManager gm)
	{
		var dog = Dog (gm);
		var bomb = Solid ("Bomb", "Bomb", 0, 25);
		dog.bomb = bomb.transform;
		dog.arrow.GetComponent<LookAt> ().target [0] = bomb;
		dog.distanceSlider = Make ("DistanceSlider").AddComponent<Slider> ();
		dog.distanceSlider.maxValue = 1;
		dog.bombCam = Make ("BombCam", active: false);
		var police = Make ("Policeman");
		police.transform.parent = dog.transform;
		police.SetActive (false);
		police.AddComponent<Animation> ();
		dog.policeman = police;
		var walk = police.AddComponent<GetToBomb> ();
		walk.bomb = bomb.transform;
		walk.distance = 3;
		walk.UI_inGame = dog.UI_inGame;
		walk.UI_defuseButton = Make ("DefuseButton", active: false);
		var defuse = Make ("DefuseFill", active: false).AddComponent<DefuseScript> ();
		defuse._image = defuse.gameObject.AddComponent<Image> ();
		defuse.defuseButton = walk.UI_defuseButton;
		defuse.uiController = Make ("UIController").AddComponent<UIController> ();
		defuse.uiController.gameManager = gm;
		Engine.Frame ();
		dog.Sniff ();
		Play (gm, () => {
			if (dog.gameObject.activeSelf) {
				Walk (dog.transform, bomb.transform, 8);
				Touch (dog, 2, bomb);
			} else if (walk.UI_defuseButton.activeSelf)
				defuse.gameObject.SetActive (true);
		});
	}
}
