/*
 * Moves a fleeing character through its waypoints. Each frame Update calls EscapeRun, which turns
 * the character to face the current waypoint and moves it forward speedFactor units per second.
 * Waypoint triggers advance the target index, and reaching an EscapePoint sets escaped, which
 * starts the GameManager's "LevelFailed" once. Once caught is set, movement stops and the fall
 * animation plays once.
 */
using UnityEngine;
using System.Collections;

public class EnemyRun : MonoBehaviour {
	/// <summary>
	/// Debounces waypoint triggers for 0.2 s so that one waypoint advances the target only once.
	/// </summary>
	public bool updateCheckpoint;
	public GameManager gameManager;
	public GameObject cam;
	/// <summary>
	/// fell makes the fall play once and ended makes LevelFailed start once. caught is written by
	/// DogScript.
	/// </summary>
	public bool caught, fell, startedRunning, escaped, ended;
	
	public Transform[] waypoints;
	/// <summary>
	/// curretTargetNumber indexes waypoints, so waypoints must not be empty.
	/// </summary>
	public int previousTargetNumber, curretTargetNumber;
	Transform _transform;
	public Transform dog;
	public bool dogSpotted;
	public float speedFactor = 6f;
	// Use this for initialization
	void Start () {
		updateCheckpoint = true;
		ended = false;
		caught = false;
		fell = false;
		startedRunning = false;
		previousTargetNumber = 0;
		curretTargetNumber = 0;
		_transform = transform;
		dogSpotted = false;
	}
	
	// Update is called once per frame
	void Update () {
		EscapeRun ();
	}

	
	void RandomRun()
	{
			if(!startedRunning)
			{
				animation.CrossFade ("running_inPlace");
				startedRunning = true;
			}
			if(!caught)
		{
			if(!escaped)
			{
				_transform.LookAt(waypoints[curretTargetNumber]);
				_transform.Translate (0,0,20*Time.deltaTime);
				
			}
			else
			{
				if(!ended)
				{
					gameManager.StartCoroutine("LevelFailed");
					ended = true;
				}
			}
		}
			else
			{
			GetComponent<AudioSource>().enabled = true;
			animation.CrossFade("fall_flat");
		}
	}
	
	void EscapeRun()
	{
		if(!startedRunning)
		{
			animation.CrossFade ("run");
			startedRunning = true;
		}
		if(!caught)
		{
			if(!escaped)
			{
				_transform.LookAt(waypoints[curretTargetNumber]);
				_transform.Translate (0,0,speedFactor*Time.deltaTime);
				
			}
			else
			{
				if(!ended)
				{
					ended = true;
					gameManager.StartCoroutine("LevelFailed");
					animation.CrossFade("idle2");
				}
			}
		}
		else
		{
			if(!fell){
				
				// Being kinematic stops physics from moving the body after the catch.
				rigidbody.isKinematic = true;
                if (GetComponent<AudioSource>())
                {
                    audio.Play();
                }
				animation.wrapMode = WrapMode.Once;
				animation.CrossFade("fall");
				fell = true;
			}
		}
	}

	IEnumerator ThiefCaughtCam()
	{
		yield return new WaitForSeconds(2f);
		cam.SetActive(true);
	}

	IEnumerator UpdateCheckpointReset()
	{
		yield return new WaitForSeconds(0.2f);
		updateCheckpoint = true;
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Waypoint") && updateCheckpoint)
		{
			// The index wraps around: with 4 waypoints, index 3 goes back to 0.
			if(curretTargetNumber<waypoints.Length-1)
			{
				curretTargetNumber++;
			}
			else
			{
				curretTargetNumber = 0;
			}
			updateCheckpoint = false;
			StartCoroutine(UpdateCheckpointReset());
		}
		if(col.gameObject.CompareTag("LastWaypoint"))
		{
			// Stays on the final waypoint once it is the target.
			if(curretTargetNumber<waypoints.Length-1)
			{
				curretTargetNumber ++;
			}
		}
		
		// Only sets the flag. EscapeRun then fails the level on a later frame.
		if(col.gameObject.CompareTag("EscapePoint"))
		{
			escaped = true;
		}
	}
}
