/*
 * Checks small scene props: a follower walking toward the dog, AutoDisable's three-second hide,
 * and BoatFloat's two float coroutines. Each test steps Engine and reads positions, levels or
 * active flags.
 */
using UnityEngine;
using Xunit;

public class PropTests : GameTest
{
	[Fact]
	public void FollowerWalksTowardAFarDogAndIdlesNearIt ()
	{
		var dog = new GameObject ();
		dog.transform.position = new Vector3 (0, 0, 20);
		var follower = new GameObject ();
		follower.AddComponent<Animator> ();
		follower.AddComponent<FollowDog> ().dog = dog.transform;
		// Starting at z 0 with the dog at z 20, the follower ends two seconds later between 5 and
		// 5.11.
		Engine.Run (2);
		Assert.InRange (follower.transform.position.z, 5f, 5.11f);
	}

	[Fact]
	public void AutoDisableHidesItsObjectAfterThreeSeconds ()
	{
		var g = new GameObject ();
		g.AddComponent<AutoDisable> ();
		Engine.Run (2.9f);
		Assert.True (g.activeSelf);
		Engine.Run (0.2f);
		Assert.False (g.activeSelf);
	}

	[Fact]
	public void BoatWaterLevelRisesAndFallsByHalfAUnitEvery1_4Seconds ()
	{
		var boat = new GameObject ().AddComponent<BoatFloat> ();
		boat.waterLevel = 2;
		Engine.Frame ();
		// floatTween adds 0.5 at once (2 to 2.5), is back at 2 by 1.5 seconds, and reaches 2.5
		// again 1.4 seconds later.
		boat.StartCoroutine ("floatTween");
		Assert.Equal (2.5f, boat.waterLevel);
		Engine.Run (1.5f);
		Assert.Equal (2f, boat.waterLevel);
		Engine.Run (1.4f);
		Assert.Equal (2.5f, boat.waterLevel);
	}

	[Fact]
	public void BoatFloat2RisesHalfAUnitOverFramesAndSinksBack ()
	{
		var boat = new GameObject ().AddComponent<BoatFloat> ();
		Engine.Frame ();
		// floatTween2 moves the transform instead of waterLevel. It sits near 0.25 after one
		// second and near 0.5 at about two, then is back at 0 about 2.1 seconds later.
		boat.StartCoroutine ("floatTween2");
		Engine.Run (1);
		Assert.InRange (boat.transform.position.y, 0.2f, 0.3f);
		Engine.Run (1.02f);
		Assert.InRange (boat.transform.position.y, 0.49f, 0.5f);
		Engine.Run (2.1f);
		Assert.InRange (boat.transform.position.y, -0.01f, 0.01f);
	}
}
