/*
 * Checks pirates against the dog: PirateSight's spotted flag, the catch that fails the level, and
 * biting that counts pirates down to a win. Pirate builds a PirateScript tagged Pirate that shares
 * the dog's GameManager, plus a separate PirateSight pointing at it. Trigger messages go to the
 * sight, and outcomes show on the dog and the manager.
 */
using UnityEngine;
using Xunit;

public class PirateTests : GameTest
{
	static PirateSight Pirate (DogScript dog)
	{
		var pirate = Thing ("Pirate").AddComponent<PirateScript> ();
		pirate.dog = dog;
		pirate.gameManager = dog.gameManager;
		var sight = new GameObject ().AddComponent<PirateSight> ();
		sight.pirateScript = pirate;
		return sight;
	}

	[Fact]
	public void PirateSpotsTheDogAgainOnlyAfterASecond ()
	{
		var dog = Dog ();
		var sight = Pirate (dog);
		Engine.Frame ();
		sight.SendMessage ("OnTriggerEnter", dog.collider);
		// Spotted stays set for about a second after the trigger: still set at 0.9 seconds, clear
		// by 1.1.
		Engine.Run (0.9f);
		Assert.True (sight.spotted);
		Engine.Run (0.2f);
		Assert.False (sight.spotted);
	}

	[Fact]
	public void PiratesNotBittenInTimeCatchTheDogOnceAndFailTheLevel ()
	{
		var dog = Dog ();
		var a = Pirate (dog);
		var b = Pirate (dog);
		Engine.Frame ();
		a.SendMessage ("OnTriggerEnter", dog.collider);
		// B spots the dog 0.5 seconds after A, and 1.9 seconds after A the dog is still free.
		// Within two more seconds it is caught once: dogCaught1 stays false, Death plays, the
		// controller is disabled, and one LevelFail interstitial is logged for two pirates.
		Engine.Run (0.5f);
		b.SendMessage ("OnTriggerEnter", dog.collider);
		Engine.Run (1.4f);
		Assert.False (dog.dogCaught);
		string log = Log (() => Engine.Run (2));
		Assert.True (dog.dogCaught && !dog.dogCaught1 && dog.animation.IsPlaying ("Death"));
		Assert.False (dog.GetComponent<CharacterController> ().enabled);
		Assert.True (Lost (dog.gameManager));
		Assert.Equal (1, Count (log, "Interstitial: LevelFail"));
	}

	[Fact]
	public void BitingEveryPirateOneBiteInTwoSecondsWinsTheLevel ()
	{
		var dog = Dog ();
		dog.totalEnemyCount = 2;
		var a = Pirate (dog).pirateScript;
		var b = Pirate (dog).pirateScript;
		Engine.Frame ();
		// One Attack downs only one pirate, so the stay on A and the hit on B together give a
		// count of 1. After 2.1 seconds a second Attack downs B, and reaching totalEnemyCount 2
		// wins.
		dog.Attack ();
		dog.SendMessage ("OnTriggerStay", a.collider);
		dog.SendMessage ("OnCollisionEnter", new Collision (b.gameObject));
		Assert.Equal (1, dog.enemyDownCount);
		Engine.Run (2.1f);
		Assert.False (Won (dog.gameManager));
		dog.Attack ();
		dog.SendMessage ("OnCollisionStay", new Collision (b.gameObject));
		Assert.Equal (2, dog.enemyDownCount);
		Assert.True (a.caught && b.caught && Won (dog.gameManager));
	}
}
