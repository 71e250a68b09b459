using UnityEngine;

/// <summary>
/// In-game UI actions; LevelComplete wins the level through the GameManager, as every other win does.
/// </summary>
public class UIController : MonoBehaviour {
	public GameManager gameManager;

	public void LevelComplete () {
		gameManager.StartCoroutine ("LevelComplete");
	}
}
