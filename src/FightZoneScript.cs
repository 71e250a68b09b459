using UnityEngine;

/// <summary>
/// Holds the fighters that duck together when the dog sniffs out the fight zone.
/// </summary>
public class FightZoneScript : MonoBehaviour {

	public GameObject[] fighters;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FightersDuck()
	{
		foreach(GameObject g in fighters)
		{
			g.animation.CrossFade("ducking");
		}
	}
}
