/*
 * Runs the pirate's DogSpotted coroutine when the player enters this trigger, then ignores further
 * entries for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PirateSight : MonoBehaviour
{
	public PirateScript pirateScript;
	public bool spotted;

	void Start ()
	{
		spotted = false;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag ("Player") && spotted == false) {
			pirateScript.StartCoroutine ("DogSpotted");
			spotted = true;
			// The one-second reset lets a later entry raise the alert again.
			StartCoroutine (ResetSpottedBool ());
		}
	}

	IEnumerator ResetSpottedBool ()
	{
		yield return new WaitForSeconds (1);
		spotted = false;
	}
}
