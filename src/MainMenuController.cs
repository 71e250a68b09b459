/*
 * Drives the main menu: at start it reads the unlocked level count and plays the main-menu panel
 * tweens, and its public methods play a click sound, run the level-select panel tweens, request an
 * interstitial ad, open external pages, and load the scene whose index is Swipe1.levelno.
 */
using UnityEngine;

public class MainMenuController: MonoBehaviour {
	public GameObject loading;
    public GameObject[] MMPanel;
    public GameObject[] LSPanel;
	public int maxLevelsUnlocked;
	public GameObject[] levelsButt;
	public void PrivacyPolicy()
	{
		Application.OpenURL("http://studio.example/privacy.html");
		}

	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run reads zero
		// unlocked levels.
		maxLevelsUnlocked=PlayerPrefs.GetInt("LevelsUnlocked");
        MMAnimation();
        SelteMex.MelrovikAds.logScreen("MainMenu");
	}
	
    public void LSAnimation()
    {

        foreach (GameObject myButtons in LSPanel)
        {
            myButtons.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }

    }


    public void MMAnimation()
    {
        foreach (GameObject myButtons in MMPanel)
        {
            myButtons.GetComponent<ActivateOnEnable>().StartCoroutine("PlayTween");

        }

    }

	// Update is called once per frame
	void Update () {
	}

	public void PlayButton()
	{
		gameObject.GetComponent<AudioSource>().Play();

	}

	public void addscall()
	{

		AlternateAdCall.CallInterstitialAd ("LevelSelection");
	}

	public void BackToMM()
	{
		gameObject.GetComponent<AudioSource>().Play();
        LSAnimation();
	}


	public void LoadLevel(){
		// The loading object is switched on before the scene load is requested.
		loading.SetActive(true);
        Application.LoadLevel(Swipe1.levelno);
	}

	public void More()
	{
		gameObject.GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");

	}

	public void Rate()
	{
		gameObject.GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policedog.prisonescape");
	}
}
