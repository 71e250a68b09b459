using UnityEngine;
using System.Collections;

/// <summary>
/// A pirate guard: once its sight spots the dog, it catches the dog 2 s later unless it was bitten
/// first, and the level fails.
/// </summary>
public class PirateScript : MonoBehaviour {
	public bool caught;
	public DogScript dog;
	public GameManager gameManager;

	IEnumerator DogSpotted () {
		yield return new WaitForSeconds (2f);
		// A dog caught already is not caught again, so its death plays once.
		if (!caught && !dog.dogCaught) {
			dog.dogCaught = true;
			dog.dogCaught1 = true;
			gameManager.StartCoroutine ("LevelFailed");
		}
	}
}
