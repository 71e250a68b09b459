/*
 * Checks how a level ends. Each hazard fails it with exactly one LevelFail interstitial.
 * LevelComplete shows the win, stores the next unlock and never lowers it.
 */
using UnityEngine;
using Xunit;

public class OutcomeTests : GameTest
{
	[Theory]
	[InlineData ("fall")]
	[InlineData ("Water")]
	[InlineData ("UnderwaterPlane")]
	[InlineData ("timer")]
	public void EachHazardFailsTheLevelOnce (string hazard)
	{
		var dog = Dog ();
		// A one-second timer means the timer case fails with no hazard. It logs no LevelFail
		// interstitial within 0.5 seconds, and the fail panel is up a second later.
		dog.gameManager.timeLeft = 1;
		Engine.Frame ();
		string log = Log (() => {
			if (hazard == "fall")
				dog.transform.position = new Vector3 (0, -41, 0);
			if (hazard == "Water")
				dog.SendMessage ("OnTriggerEnter", Thing ("Water").collider);
			if (hazard == "UnderwaterPlane")
				dog.SendMessage ("OnCollisionEnter", new Collision (Thing ("UnderwaterPlane")));
			Engine.Run (0.5f);
		});
		Assert.Equal (hazard == "timer" ? 0 : 1, Count (log, "Interstitial: LevelFail"));
		Engine.Run (1);
		Assert.True (Lost (dog.gameManager));
	}

	[Fact]
	public void WinUnlocksTheNextLevelStopsTheTimerAndNeverLowersTheUnlock ()
	{
		// Winning scene 2 stores 3 as unlocked, and the stopped timer means no fail panel two
		// seconds past its end. Winning scene 1 afterwards leaves the stored value at 3.
		Application.LoadLevel (2);
		var gm = Manager ();
		gm.timeLeft = 1;
		Engine.Frame ();
		string log = Log (() => gm.StartCoroutine ("LevelComplete"));
		Assert.True (Won (gm));
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Assert.Contains ("Interstitial: LevelSuccess", log);
		Engine.Run (2);
		Assert.False (Lost (gm));
		Application.LoadLevel (1);
		gm = Manager ();
		Engine.Frame ();
		gm.StartCoroutine ("LevelComplete");
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}
}
