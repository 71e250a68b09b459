using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a radial image while active; a full fill hides the defuse button, completes the level and
/// deactivates this object.
/// </summary>
public class DefuseScript : MonoBehaviour {

	public GameObject defuseButton;
	public Image _image;
	public UIController uiController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeInHierarchy)
			_image.fillAmount += 0.5f * Time.deltaTime;
		// At 0.5 per second the fill reaches 1 after about two seconds; fillAmount clamps at 1, so
		// the exact comparison is reached.
		if(_image.fillAmount == 1)
		{
			defuseButton.SetActive(false);
			uiController.LevelComplete();
			gameObject.SetActive(false);
		}
	}
}
