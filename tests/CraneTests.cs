/*
 * Drives a CraneControl through stick movement, a pick-carry-unload run that wins the level, and
 * an unload outside the drop zone. Each test builds its own crane on the empty scene GameTest
 * prepares, sets the stick or sends trigger messages, steps Engine, and then reads the transforms,
 * buttons, animation and GameManager panels.
 */
using UnityEngine;
using Xunit;

public class CraneTests : GameTest
{
	/// <summary>
	/// Sets every field the tests touch. The hook is parented to the crane, so a container hung on
	/// it moves with the crane. The unload button starts hidden and the pickup button shown. One
	/// frame runs before the crane is returned.
	/// </summary>
	static CraneControl Crane ()
	{
		var c = new GameObject ("Crane");
		c.AddComponent<Animation> ();
		var crane = c.AddComponent<CraneControl> ();
		crane.gameManager = Manager ();
		crane.leftStick = new GameObject ().AddComponent<TouchController> ();
		crane.hook = new GameObject ("Hook");
		crane.hook.transform.parent = c.transform;
		crane.container = Thing ("ContainerToPick");
		crane.pickupButton = new GameObject ();
		crane.unloadButton = Hidden ();
		Engine.Frame ();
		return crane;
	}

	[Fact]
	public void StickMovesTheCraneAlongXWithinItsLimits ()
	{
		var crane = Crane ();
		// A vertical value of -1 moves the crane toward +x, and after one second x rounds to 50 at
		// zero decimal places.
		crane.leftStick.vertical = -1;
		Engine.Run (1);
		Assert.Equal (50, crane.transform.localPosition.x, 0);
		Engine.Run (10);
		// Ten more seconds reach only about 172, not the 550 that 50 per second would give, so x
		// is held at an upper limit.
		Assert.InRange (crane.transform.localPosition.x, 171.7f, 172.8f);
		crane.leftStick.vertical = 1;
		// Twenty seconds the other way end near -125, the lower limit.
		Engine.Run (20);
		Assert.InRange (crane.transform.localPosition.x, -126.1f, -124.9f);
	}

	[Fact]
	public void PickUpCarriesTheContainerAndUnloadInTheDropZoneWins ()
	{
		var crane = Crane ();
		// The container's collider enters the crane's trigger before PickContainer is called.
		crane.SendMessage ("OnTriggerEnter", crane.container.collider);
		crane.PickContainer ();
		// At 2.1 seconds the container is a child of the hook, and the buttons have flipped to
		// unload only.
		Engine.Run (2.1f);
		Assert.Same (crane.hook.transform, crane.container.transform.parent);
		Assert.True (crane.unloadButton.activeSelf && !crane.pickupButton.activeSelf);
		Engine.Run (1);
		crane.leftStick.vertical = -1;
		Engine.Run (1);
		// Container x matches crane x to 3 decimals through the hook parenting. Being past 40
		// shows that the carried container moved with the crane.
		Assert.Equal (crane.transform.position.x, crane.container.transform.position.x, 3);
		Assert.True (crane.container.transform.position.x > 40);
		crane.SendMessage ("OnTriggerEnter", Thing ("ContainerDropZone").collider);
		crane.Unload ();
		// Unloading in the drop zone clears allowTimer at once. The win panel appears only between
		// 1.9 and 2.1 seconds later.
		Assert.False (crane.gameManager.allowTimer);
		Engine.Run (1.9f);
		Assert.False (Won (crane.gameManager));
		Engine.Run (0.2f);
		Assert.True (Won (crane.gameManager));
	}

	[Fact]
	public void UnloadOutsideTheDropZonePlaysTheWrongHookAndFreesTheCrane ()
	{
		var crane = Crane ();
		crane.Unload ();
		// With nothing picked, Unload still sets pickingUp and plays WrongHookDown. WrongHookUp
		// follows after 2.1 seconds, and a second later pickingUp is clear with no win.
		Assert.True (crane.pickingUp && crane.animation.IsPlaying ("WrongHookDown"));
		Engine.Run (2.1f);
		Assert.True (crane.animation.IsPlaying ("WrongHookUp"));
		Engine.Run (1);
		Assert.False (crane.pickingUp || Won (crane.gameManager));
	}
}
