/*
 * Checks the chase level's dog and enemy scripts by sending the trigger messages that the physics
 * would send and then counting frames. Each test builds a dog and usually a target, runs one frame
 * so that every Start runs, and then acts by calling a dog action or sending a message. The timed
 * asserts bracket each delay from both sides: the run starting about 4 s after a sniff, and wins 2
 * s after a sniff or bark. Outcomes are read from the level's panels through Won and Lost.
 */
using UnityEngine;
using Xunit;

public class ChaseTests : GameTest
{
	/// <summary>A target item, still, that runs two looping waypoints once it is the enemy.</summary>
	static EnemyRun Target (DogScript dog)
	{
		var t = Thing ("TargetItem");
		// From the origin, the target at x 10 lies straight along +x, which is what the arrow's
		// forward.x of 1 checks later.
		t.transform.position = new Vector3 (10, 0, 0);
		t.AddComponent<Animation> ();
		t.AddComponent<Rigidbody> ();
		var run = t.AddComponent<EnemyRun> ();
		run.enabled = false;
		run.gameManager = dog.gameManager;
		run.waypoints = new[] { Thing ("Waypoint").transform, Thing ("Waypoint").transform };
		// Waypoint 0 is 50 units ahead in z, so after the run starts the target's z grows, and 1 s
		// later it is checked to be past 5.
		run.waypoints [0].position = new Vector3 (10, 0, 50);
		return run;
	}

	[Fact]
	public void SniffedTargetRunsItsWaypointsAndABiteCatchesIt ()
	{
		var dog = Dog ();
		var enemy = Target (dog);
		// Start runs before the sniff, so the sniff acts on a set-up dog.
		Engine.Frame ();
		dog.Sniff ();
		dog.SendMessage ("OnTriggerStay", enemy.collider);
		Engine.Frame ();
		Assert.True (dog.arrow.activeSelf && enemy.CompareTag ("Enemy"));
		Assert.Equal (1, dog.arrow.transform.forward.x, 3);
		// Not started at 3.8 s but running at 4.1 s: the run and the attack button come about 4 s
		// after the target is sniffed.
		Engine.Run (3.8f);
		Assert.False (enemy.enabled || dog.attackButton.activeSelf);
		Engine.Run (0.3f);
		Assert.True (enemy.enabled && dog.attackButton.activeSelf && dog.poppup.activeSelf);
		Assert.Equal ("Follow and catch the criminal.", dog.poppupText.text);
		Engine.Run (1);
		Assert.True (enemy.transform.position.z > 5);
		enemy.SendMessage ("OnTriggerEnter", enemy.waypoints [0].GetComponent<Collider> ());
		Engine.Run (0.3f);
		// After the second waypoint the index wraps back to 0, so the two waypoints loop.
		enemy.SendMessage ("OnTriggerEnter", enemy.waypoints [1].GetComponent<Collider> ());
		Assert.Equal (0, enemy.curretTargetNumber);
		// Two LastWaypoint entries and a frame leave the index at 1.
		enemy.SendMessage ("OnTriggerEnter", Thing ("LastWaypoint").collider);
		enemy.SendMessage ("OnTriggerEnter", Thing ("LastWaypoint").collider);
		Engine.Frame ();
		Assert.Equal (1, enemy.curretTargetNumber);
		dog.Attack ();
		dog.SendMessage ("OnTriggerStay", enemy.collider);
		Engine.Frame ();
		Assert.True (enemy.caught && enemy.fell && enemy.rigidbody.isKinematic && enemy.animation.IsPlaying ("fall"));
		Assert.True (Won (dog.gameManager));
	}

	[Fact]
	public void ThiefZoneStartsTheRunEnemySightSpotsTheDogAndAreaHidesTheArrow ()
	{
		var dog = Dog ();
		var enemy = Target (dog);
		dog.Enemy = enemy.transform;
		Engine.Frame ();
		dog.SendMessage ("OnTriggerEnter", Thing ("ThiefZone").collider);
		Assert.True (enemy.enabled);
		Engine.Frame ();
		dog.SendMessage ("OnTriggerEnter", Thing ("EnemySight").collider);
		Assert.True (enemy.dogSpotted);
		dog.SendMessage ("OnTriggerEnter", Thing ("Area").collider);
		Assert.False (dog.arrow.activeSelf);
	}

	[Fact]
	public void EnemyReachingTheEscapePointFailsTheLevelOnce ()
	{
		var dog = Dog ();
		var enemy = Target (dog);
		enemy.enabled = true;
		Engine.Frame ();
		string log = Log (() => {
			enemy.SendMessage ("OnTriggerEnter", Thing ("EscapePoint").collider);
			// Run (1) runs 50 frames, and the log count shows that the LevelFail interstitial is
			// asked for only once across them.
			Engine.Run (1);
		});
		Assert.True (Lost (dog.gameManager));
		Assert.Equal (1, Count (log, "Interstitial: LevelFail"));
	}

	[Fact]
	public void DrugsAreBarkedAtAndWinTwoSecondsAfterTheSniff ()
	{
		var dog = Dog ();
		Engine.Frame ();
		dog.Sniff ();
		dog.SendMessage ("OnTriggerStay", Thing ("Drugs").collider);
		// No win at 1.9 s and a win by 2.1 s put the drug win 2 s after the sniff.
		Engine.Run (1.9f);
		Assert.False (Won (dog.gameManager));
		Engine.Run (0.2f);
		Assert.True (Won (dog.gameManager) && dog.animation.IsPlaying ("Barking/ scare _Wolf"));
	}

	[Fact]
	public void NothingWorksMidJumpAndABarkFindsTheCulpritAsASniffDoes ()
	{
		var dog = Dog ();
		var culprit = Thing ("Culprit");
		culprit.AddComponent<Animation> ();
		Engine.Frame ();
		// While the Jump High2 clip plays, the sniff, bark and attack are all checked to do
		// nothing; crossfading to run frees the dog again.
		dog.animation.clip = dog.animation ["Jump High2"].clip;
		dog.animation.Play ();
		dog.Sniff ();
		dog.Bark ();
		dog.Attack ();
		Assert.False (dog.isSniffing || dog.isAttacking);
		dog.animation.CrossFade ("run");
		dog.Bark ();
		dog.SendMessage ("OnTriggerStay", culprit.collider);
		Assert.True (culprit.animation.IsPlaying ("ducking"));
		Engine.Run (2.1f);
		Assert.True (Won (dog.gameManager));
	}

	[Fact]
	public void SniffInACrimeZoneEnablesOneBoxAndRemovesTheZone ()
	{
		var dog = Dog ();
		dog.boxes = new[] { Thing ("Box"), Thing ("Box"), Thing ("Box") };
		// Every box collider starts disabled, so the single enabled one must be the box the sniff
		// turned on.
		foreach (var b in dog.boxes)
			b.collider.enabled = false;
		var zone = Thing ("CrimeZone");
		Engine.Frame ();
		dog.Sniff ();
		dog.SendMessage ("OnTriggerStay", zone.collider);
		Assert.Single (dog.boxes, b => b.collider.enabled);
		Assert.False (zone.activeSelf || dog.isSniffing || dog.arrow.activeSelf);
	}

	[Fact]
	public void FightZoneShowsTheSniffButtonInsideAndASniffDucksEveryFighter ()
	{
		var dog = Dog ();
		var zone = Thing ("FightZone");
		var fight = zone.AddComponent<FightZoneScript> ();
		fight.fighters = new[] { new GameObject (), new GameObject () };
		foreach (var f in fight.fighters)
			f.AddComponent<Animation> ();
		Engine.Frame ();
		// A stay with no sniff shows only the sniff button; the exit hides it again before the
		// sniffing stay.
		dog.SendMessage ("OnTriggerStay", zone.collider);
		Assert.True (dog.sniffButton.activeSelf);
		dog.SendMessage ("OnTriggerExit", zone.collider);
		Assert.False (dog.sniffButton.activeSelf);
		dog.Sniff ();
		dog.SendMessage ("OnTriggerStay", zone.collider);
		Assert.All (fight.fighters, f => Assert.True (f.animation.IsPlaying ("ducking")));
		Assert.True (Won (dog.gameManager));
	}
}
