using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the level timer and ends the level; LevelComplete and LevelFailed are started by name by the
/// scripts that win or lose it.
/// </summary>
public class GameManager : MonoBehaviour {
	public bool allowTimer;
	public float timeLeft = 180f;
	public GameObject levelCompletePanel, levelFailedPanel;

	void Start () {
		allowTimer = true;
	}

	// Update is called once per frame
	void Update () {
		if (allowTimer) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				StartCoroutine ("LevelFailed");
			}
		}
	}

	IEnumerator LevelComplete () {
		allowTimer = false;
		levelCompletePanel.SetActive (true);
		// Unlocks the level after the loaded one; winning an older level again never lowers it.
		if (PlayerPrefs.GetInt ("LevelsUnlocked") < Application.loadedLevel + 1) {
			PlayerPrefs.SetInt ("LevelsUnlocked", Application.loadedLevel + 1);
		}
		AlternateAdCall.CallInterstitialAd ("LevelSuccess");
		yield break;
	}

	IEnumerator LevelFailed () {
		allowTimer = false;
		levelFailedPanel.SetActive (true);
		AlternateAdCall.CallInterstitialAd ("LevelFail");
		yield break;
	}
}
