/*
 * Drives the bomb level's scripts with hand-sent trigger messages and counted frames. The first
 * test follows the hand-over: the dog's touch on the bomb ends its part, the policeman walks to
 * the bomb, and the defuse fill then has to run for about 2 s. The second test reads the distance
 * slider that a sniff drives while the dog moves, and checks when it stops following the dog.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BombTests : GameTest
{
	[Fact]
	public void TouchingTheBombSendsThePolicemanToDefuseIt ()
	{
		var dog = Dog ();
		var bomb = Thing ("Bomb");
		// The bomb is 30 units out along z, so with walk.distance 3 the policeman should stop near
		// z 27, which the range at the Run (5) step checks.
		bomb.transform.position = new Vector3 (0, 0, 30);
		dog.bombCam = Hidden ();
		var police = new GameObject ("Policeman");
		police.AddComponent<Animation> ();
		// Parenting and then hiding the policeman makes him move with the dog until the bomb is
		// reached; the later assert that parent is null shows the trigger detaches him.
		police.transform.parent = dog.transform;
		police.SetActive (false);
		var walk = police.AddComponent<GetToBomb> ();
		walk.bomb = bomb.transform;
		walk.distance = 3;
		walk.UI_inGame = dog.UI_inGame;
		walk.UI_defuseButton = Hidden ();
		dog.policeman = police;
		var defuse = Hidden ().AddComponent<DefuseScript> ();
		defuse._image = defuse.gameObject.AddComponent<Image> ();
		defuse.defuseButton = walk.UI_defuseButton;
		defuse.uiController = new GameObject ().AddComponent<UIController> ();
		defuse.uiController.gameManager = dog.gameManager;
		// One frame runs every Start first; GameManager.Start turns allowTimer on, so allowTimer
		// being false afterwards shows that the bomb touch stopped the timer.
		Engine.Frame ();
		dog.SendMessage ("OnTriggerEnter", bomb.collider);
		Assert.False (dog.gameObject.activeSelf || dog.UI_inGame.activeSelf || dog.arrow.activeSelf || dog.gameManager.allowTimer);
		Assert.True (dog.bombCam.activeSelf && police.activeSelf && police.transform.parent == null);
		Engine.Run (5);
		Assert.InRange (police.transform.position.z, 26.9f, 27.2f);
		Assert.True (walk.UI_defuseButton.activeSelf && police.animation.IsPlaying ("plant"));
		defuse.gameObject.SetActive (true);
		// No win at 1.9 s and a win by 2.1 s bracket the defuse hold at about 2 s.
		Engine.Run (1.9f);
		Assert.False (Won (dog.gameManager));
		Engine.Run (0.2f);
		Assert.True (Won (dog.gameManager) && !defuse.gameObject.activeSelf);
	}

	[Fact]
	public void SniffInABombLevelMovesTheDistanceSliderForTenSeconds ()
	{
		var dog = Dog ();
		dog.bomb = new GameObject ().transform;
		dog.bomb.position = new Vector3 (0, 0, 1430);
		dog.distanceSlider = new GameObject ().AddComponent<Slider> ();
		dog.distanceSlider.maxValue = 5;
		Engine.Frame ();
		dog.Sniff ();
		Engine.Frame ();
		// At 1430 units the slider reads 3 of 5; at half that distance it reads 4.
		Assert.Equal (3, dog.distanceSlider.value, 3);
		dog.transform.position = new Vector3 (0, 0, 715);
		Engine.Run (9.8f);
		Assert.Equal (4, dog.distanceSlider.value, 3);
		Engine.Run (0.2f);
		// After 10 s, moving the dog onto the bomb still leaves 4, so by then the slider no longer
		// follows the distance.
		dog.transform.position = new Vector3 (0, 0, 0);
		Engine.Frame ();
		Assert.Equal (4, dog.distanceSlider.value, 3);
	}
}
