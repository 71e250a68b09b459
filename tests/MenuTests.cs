/*
 * Checks the main menu and level selection. MainMenuController reads the unlock count from
 * PlayerPrefs, opens panels and answers its buttons. Swipe1 steps the static level number within
 * limits, and AlternateAdCall alternates interstitial placements. Results come from the panels'
 * active state, Swipe1.levelno, the loaded level and the console text captured by Log.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The EasyTween drives a hidden inner object, so a panel counts as opened once that inner
	/// object becomes active.
	/// </summary>
	static GameObject Panel ()
	{
		var p = new GameObject ();
		p.AddComponent<ActivateOnEnable> ();
		p.AddComponent<EasyTween> ().panel = Hidden ();
		return p;
	}

	/// <summary>
	/// The unlock count is stored before the first frame reads it. The buttons argument sets the
	/// length of levelsButt, which the theory below shows also limits swiping.
	/// </summary>
	static Swipe1 Menu (int unlocked, int buttons)
	{
		PlayerPrefs.SetInt ("LevelsUnlocked", unlocked);
		var m = new GameObject ("Menu");
		m.AddComponent<AudioSource> ();
		var menu = m.AddComponent<MainMenuController> ();
		menu.loading = Hidden ();
		menu.MMPanel = new[] { Panel () };
		menu.LSPanel = new[] { Panel () };
		menu.levelsButt = new GameObject[buttons];
		var swipe = new GameObject ().AddComponent<Swipe1> ();
		swipe.mainMenu = menu;
		return swipe;
	}

	[Fact]
	public void MainMenuOpensItsPanelsAndAnswersItsButtons ()
	{
		var menu = Menu (2, 3).mainMenu;
		// The first frame both copies LevelsUnlocked into maxLevelsUnlocked and logs the MainMenu
		// screen.
		string log = Log (() => Engine.Frame ());
		Assert.Equal (2, menu.maxLevelsUnlocked);
		Assert.True (menu.MMPanel [0].GetComponent<EasyTween> ().panel.activeSelf);
		Assert.Contains ("Screen: MainMenu", log);
		menu.PlayButton ();
		Assert.True (menu.GetComponent<AudioSource> ().isPlaying);
		menu.BackToMM ();
		Assert.True (menu.LSPanel [0].GetComponent<EasyTween> ().panel.activeSelf);
		// With the LevelSelection flag set, these four calls log that placement's interstitial and
		// three OpenURL lines.
		AlternateAdCall.LevelSelection = true;
		log = Log (() => { menu.addscall (); menu.More (); menu.Rate (); menu.PrivacyPolicy (); });
		Assert.Contains ("Interstitial: LevelSelection\n", log);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", log);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.policedog.prisonescape", log);
		Assert.Contains ("OpenURL http://studio.example/privacy.html", log);
	}

	[Fact]
	public void SwipeMovesWithinTheUnlockedLevelsAndLoadLevelLoadsTheOneShown ()
	{
		var swipe = Menu (2, 3);
		Engine.Frame ();
		// With 2 unlocked, two forward swipes from level 1 stop at 2, and two back stop at 1.
		swipe.OnSwipe (1);
		swipe.OnSwipe (1);
		Assert.Equal (2, Swipe1.levelno);
		swipe.OnSwipe (-1);
		swipe.OnSwipe (-1);
		Assert.Equal (1, Swipe1.levelno);
		swipe.OnSwipe (1);
		// LoadLevel shows the loading object and loads scene index 2, matching levelno, which
		// removes the menu object.
		swipe.mainMenu.LoadLevel ();
		Assert.True (swipe.mainMenu.loading.activeSelf);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Null (GameObject.Find ("Menu"));
	}

	/// <summary>
	/// With 0 unlocked the swipe stays at 1. With 5 unlocked but only 3 buttons it stops at 3.
	/// </summary>
	[Theory]
	[InlineData (0, 3, 1)]
	[InlineData (5, 3, 3)]
	public void SwipeStopsAtLevelOneBeforeAnyWinAndAtTheLastLevelButton (int unlocked, int buttons, int last)
	{
		var swipe = Menu (unlocked, buttons);
		Engine.Frame ();
		for (int i = 0; i < 5; i++)
			swipe.OnSwipe (1);
		Assert.Equal (last, Swipe1.levelno);
	}

	[Fact]
	public void EachScreenAlternatesItsOwnPlacementAndAnUnknownPlaceDoesNothing ()
	{
		// Each placement keeps its own turn. LevelFail logs plain, then Alternate, then plain
		// again, unaffected by the Pause call between. Credits, having no flag, logs nothing.
		AlternateAdCall.LevelFail = AlternateAdCall.Pause = true;
		string log = Log (() => {
			AlternateAdCall.CallInterstitialAd ("LevelFail");
			AlternateAdCall.CallInterstitialAd ("Pause");
			AlternateAdCall.CallInterstitialAd ("LevelFail");
			AlternateAdCall.CallInterstitialAd ("Credits");
			AlternateAdCall.CallInterstitialAd ("LevelFail");
		});
		Assert.Equal ("Interstitial: LevelFail\nInterstitial: Pause\nInterstitial: LevelFailAlternate\nInterstitial: LevelFail\n", log);
	}
}
