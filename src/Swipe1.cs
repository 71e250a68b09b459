using UnityEngine;

/// <summary>
/// The level-select strip: levelno is the level it shows, which MainMenuController.LoadLevel loads.
/// </summary>
public class Swipe1 : MonoBehaviour {
	public static int levelno = 1;
	public MainMenuController mainMenu;

	/// <summary>
	/// A swipe moves one level on (direction above 0) or back, within the unlocked levels (level 1 is
	/// always open) and the level buttons.
	/// </summary>
	public void OnSwipe (int direction) {
		int last = System.Math.Min (System.Math.Max (mainMenu.maxLevelsUnlocked, 1), mainMenu.levelsButt.Length);
		levelno = System.Math.Max (1, System.Math.Min (levelno + System.Math.Sign (direction), last));
	}
}
