/*
 * Drives the player's dog. The Sniff, Bark and Attack methods each open a short window by setting
 * isSniffing or isAttacking, and a coroutine clears the flag later. The trigger and collision
 * callbacks act only while those windows are open. In them the dog finds targets, drugs or
 * culprits, or bites enemies and pirates, and it tells the GameManager to start its
 * "LevelComplete" or "LevelFailed" coroutine. The flags ended, bit and drugsFound stop several of
 * these outcomes from firing more than once while contact goes on across many physics steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DogScript : MonoBehaviour {
	/// <summary>
	/// enemyDownCount counts bites that landed. Pirate levels complete only when it equals
	/// totalEnemyCount.
	/// </summary>
	public int enemyDownCount, totalEnemyCount;
	/// <summary>
	/// The death animation needs both dogCaught and dogCaught1 to be set. bit blocks counting a
	/// second bite for 2 s, and drugsFound stops drug, culprit and fight-zone detection from
	/// repeating.
	/// </summary>
	public bool dogCaught1, dogCaught, bit, drugsFound;
	TouchController leftStick;
	/// <summary>
	/// Set once a level outcome has been triggered, so most end paths don't start it again.
	/// </summary>
	public bool ended;
	public GameObject arrow, sniffButton, attackButton, UI_inGame;
	public GameObject bombCam;
	public GameObject policeman;
	public AudioClip sniff, attack, bark;
	public GameObject poppup;
	public Text poppupText;
	Transform _transform;
	public Slider distanceSlider;
	/// <summary>
	/// Set for 10 s after a sniff in a bomb level. While it is set, SliderUpdate rewrites the
	/// slider every frame.
	/// </summary>
	bool updateSlider;
	/// <summary>
	/// isAttacking lasts 0.5 s after Attack and isSniffing lasts 4 s after Sniff or Bark. itemFound
	/// is cleared 0.5 s after a target item is found.
	/// </summary>
	public bool isAttacking, isSniffing, itemFound;
	public Transform Enemy;
	EnemyRun enemyRun;
	public Transform bomb;
	Vector3 vel;
	public GameManager gameManager;
	public GameObject[] boxes;
	// Use this for initialization
	void Start () {
		dogCaught1 = false;
		dogCaught = false;
		bit = false;
		ended = false;
		_transform = GetComponent<Transform> ();
		updateSlider = false;
		isAttacking = false;
		itemFound = false;
		isSniffing = false;
		// Enemy is optional at start. If it is not set, enemyRun stays null until a TargetItem is
		// sniffed out.
		if (Enemy) 
		{
			enemyRun = Enemy.gameObject.GetComponent<EnemyRun> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(dogCaught && dogCaught1)
		{
			GetComponent<CharacterController>().enabled = false;
			// Clearing dogCaught1 makes the death animation start only once, even though dogCaught
			// stays true.
			dogCaught1 = false;
			animation.clip = animation["Death"].clip;
			animation.wrapMode = WrapMode.Once;
			animation.Play ();
		}
		SliderUpdate ();
		// Falling below y = -40 fails the level, and ended keeps the fail from starting again on
		// later frames.
		if (transform.position.y < -40 && !ended) {
						ended = true;
						gameManager.StartCoroutine ("LevelFailed");
				}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Water")) {
						gameManager.StartCoroutine ("LevelFailed");
				}
		// Hands the scene to the bomb camera and the policeman and stops the timer. The policeman
		// is unparented before the dog is deactivated so that it isn't hidden along with the dog's
		// hierarchy.
		if (col.CompareTag ("Bomb")) {
					ended = true;
						UI_inGame.SetActive (false);
						bombCam.SetActive (true);
						policeman.transform.parent = null;
						policeman.SetActive (true);
						col.collider.enabled = false;
						gameManager.allowTimer = false;
						gameObject.SetActive (false);
						GameObject.Find ("Arrow").SetActive (false);
				}
		if (col.CompareTag ("EnemySight")) {
			print ("trig");
			enemyRun.dogSpotted = true;
				}
		// Entering the thief's zone enables the Enemy's EnemyRun, so the thief starts running.
		if(col.CompareTag("ThiefZone"))
		{
			Enemy.GetComponent<EnemyRun>().enabled = true;
		}

		if(col.CompareTag ("Area"))
		{
			arrow.SetActive(false);
		}
	}

	/// <summary>
	/// Runs on every physics step while overlapping, so each branch is gated by a short-lived flag
	/// or a one-shot bool.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		// A sniffed TargetItem becomes the chased Enemy and the arrow points at it. Retagging it
		// "Enemy" lets later attack contacts take the Enemy branch.
		if(col.CompareTag("TargetItem") && isSniffing)
		{
			itemFound = true;
			StartCoroutine(ItemFoundBool());
			arrow.GetComponent<LookAt>().target[0]= col.gameObject;
			arrow.SetActive(true);
			Enemy = col.gameObject.transform;
			Enemy.gameObject.tag = "Enemy";
			enemyRun = Enemy.GetComponent<EnemyRun>();


		}
		if(col.CompareTag("Drugs") && isSniffing && !drugsFound)
		{
			drugsFound = true;
			itemFound = true;
			StartCoroutine(DrugsFound());

		}
		// Disables the enemy's collider, counts at most one bite per 2 s and marks it caught. On
		// the first catch it stops the timer, hides the UI, nudges the dog 5% toward the enemy and
		// starts LevelComplete.
		if (col.CompareTag ("Enemy") && isAttacking) {
						col.gameObject.collider.enabled = false;
						if(!bit)
						{
							enemyDownCount++;
							bit = true;
							StartCoroutine(ResetBiteBool());
						}
						col.gameObject.GetComponent<EnemyRun> ().caught = true;
						if(!ended)
						{
							ended = true;
							gameManager.allowTimer = false;
							UI_inGame.SetActive(false);
							transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
							gameManager.StartCoroutine("LevelComplete");
						}
				}
		// Pirates must all be bitten. With totalEnemyCount 3 the level needs three counted bites,
		// and because of bit they must be at least 2 s apart.
		if(col.gameObject.CompareTag("Pirate"))
		{
			Debug.Log("arrrrr");
			
			if(isAttacking)
			{
				if(!bit)
				{
					enemyDownCount++;
					bit = true;
					StartCoroutine(ResetBiteBool());
				}
				col.gameObject.GetComponent<PirateScript>().caught = true;
				if(enemyDownCount == totalEnemyCount && !ended)
				{
					gameManager.allowTimer = false;
					UI_inGame.SetActive(false);
					transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
					gameManager.StartCoroutine("LevelComplete");
					ended = true;
				}
			}
		}
		// Ends the sniff, hides the arrow, enables the collider of one random box and removes the
		// zone so it can't fire again.
		if (col.CompareTag ("CrimeZone") && isSniffing) {
			isSniffing = false;
			arrow.SetActive(false);
			EnableCollider();
			col.gameObject.SetActive(false);
			
			
		}
		if (col.CompareTag ("Culprit") && isSniffing && !drugsFound) {
			drugsFound = true;
			itemFound = true;
			col.animation.CrossFade("ducking");
			StartCoroutine(DrugsFound());
		}
		
		// The sniff button is shown while the dog is inside the zone, and OnTriggerExit hides it.
		// Sniffing here completes the level once.
		if(col.CompareTag("FightZone"))
			{
			sniffButton.SetActive(true);
			if(isSniffing && !drugsFound)
			{
				drugsFound = true;
				col.gameObject.GetComponent<FightZoneScript>().FightersDuck();
				gameManager.StartCoroutine("LevelComplete");
			}
		}
	}
	void OnTriggerExit(Collider col)
		{
			if(col.CompareTag("FightZone"))
			{
				sniffButton.SetActive(false);
			}
		}
	

	public void EnableCollider()
	{
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to
		// boxes.Length-1. boxes must not be empty.
		boxes[Random.Range(0,boxes.Length)].GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Waits 2 s, then plays the bark animation and sound before completing the level.
	/// </summary>
	IEnumerator DrugsFound()
	{
		yield return new WaitForSeconds(2f);
		animation.clip = animation["Barking/ scare _Wolf"].clip;
		animation.wrapMode = WrapMode.Once;
		animation.Play ();
		audio.clip = bark;
		audio.Play ();
		gameManager.StartCoroutine("LevelComplete");
	}

	IEnumerator ResetBiteBool()
	{
		yield return new WaitForSeconds(2f);
		bit = false;
	}


	/// <summary>
	/// Handles the same Enemy and Pirate bites as the trigger code, for colliders that are not
	/// triggers. It fails the level on touching the underwater plane.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag("UnderwaterPlane")) {
			gameManager.StartCoroutine ("LevelFailed");
				}

		if(col.gameObject.CompareTag ("Enemy") && isAttacking) {

			col.gameObject.collider.enabled = false;
						if(!bit)
						{
							enemyDownCount++;
							bit = true;
							StartCoroutine(ResetBiteBool());
						}
						col.gameObject.GetComponent<EnemyRun> ().caught = true;
						if(!ended)
						{
						gameManager.allowTimer = false;
						UI_inGame.SetActive(false);
						transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
						gameManager.StartCoroutine("LevelComplete");
							ended = true;
						}
				}
		if(col.gameObject.CompareTag("Pirate"))
		{
			Debug.Log("arrrrr");
				
			if(isAttacking)
			{
				
				if(!bit)
				{
					enemyDownCount++;
					bit = true;
					StartCoroutine(ResetBiteBool());
				}
				col.gameObject.GetComponent<PirateScript>().caught = true;
				if(enemyDownCount == totalEnemyCount && !ended)
				{
					gameManager.allowTimer = false;
					UI_inGame.SetActive(false);
					transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
					gameManager.StartCoroutine("LevelComplete");
					ended = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Repeats the bite handling for contact that lasts past the first collision frame.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
		
		if(col.gameObject.CompareTag ("Enemy") && isAttacking) {
			
			col.gameObject.collider.enabled = false;
			if(!bit)
			{
				enemyDownCount++;
				bit = true;
				StartCoroutine(ResetBiteBool());
			}
			col.gameObject.GetComponent<EnemyRun> ().caught = true;
			if(!ended)
			{
				gameManager.allowTimer = false;
				UI_inGame.SetActive(false);
				transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
				gameManager.StartCoroutine("LevelComplete");
				ended = true;
			}
		}
		
		if(col.gameObject.CompareTag("Pirate"))
		{
			Debug.Log("arrrrr");
			
			if(isAttacking)
			{
				
				if(!bit)
				{
					enemyDownCount++;
					bit = true;
					StartCoroutine(ResetBiteBool());
				}
				col.gameObject.GetComponent<PirateScript>().caught = true;
				if(enemyDownCount == totalEnemyCount && !ended)
				{
					gameManager.allowTimer = false;
					UI_inGame.SetActive(false);
					transform.position =Vector3.Lerp(transform.position,col.transform.position,0.05f);
					gameManager.StartCoroutine("LevelComplete");
					ended = true;
				}
			}
		}
	}
	IEnumerator LvlComp()
	{
		yield return new WaitForSeconds(5f);
		gameManager.StartCoroutine("LevelComplete");
	}
	public void Sniff()
	{
		// Ignored while "Jump High2" is playing, so a sniff can't interrupt a jump.
		if(!animation.IsPlaying(animation["Jump High2"].name))
		{
			audio.clip = sniff;
			audio.Play();
			isSniffing = true;
			animation.clip = animation["start & End Eating"].clip;
			animation["start & End Eating"].speed = 3f;
			animation.Play ();
			StartCoroutine(SniffBool());
			// In a bomb level a sniff shows the distance to the bomb for 10 s.
			if(bomb)
			{
				updateSlider = true;
				StartCoroutine(SliderUpdateBool());
			}
		}
	}

	/// <summary>
	/// Bark also sets isSniffing for 4 s, so the same sniff detections work after a bark.
	/// </summary>
	public void Bark()
	{
		if (!animation.IsPlaying (animation ["Jump High2"].name)) {
			audio.clip = bark;
			audio.Play ();
			isSniffing = true;
						animation ["Barking/ scare _Wolf"].speed = 1f;
						animation.CrossFade ("Barking/ scare _Wolf");
						StartCoroutine (SniffBool ());
				}
	}
	
	public void Attack()
	{
		// Like sniffing, attacking is blocked during "Jump High2".
		if(!animation.IsPlaying(animation["Jump High2"].name))
		{
			vel = GetComponent<CharacterController>().velocity;
			isAttacking = true;
			audio.clip = attack;
			audio.Play();
			animation.clip = animation["Attack Jump2"].clip;
			animation["Attack Jump2"].speed = 1f;
			animation.Play ();
			StartCoroutine(AttackBool());
		}
	}
	public void SliderUpdate()
	{
		if(updateSlider)
		{
			// The distance is divided by 715 and subtracted from maxValue. With maxValue 1, a
			// distance of 357.5 gives 0.5, and any distance of 715 or more gives 0 or less.
			distanceSlider.value = distanceSlider.maxValue - ((Vector3.Distance (_transform.position, bomb.position))/715);
		}
	}

	/// <summary>
	/// Each sniff starts its own 10 s timer, and the earliest one clears the flag. Sniffs at 0 s
	/// and 6 s stop the slider at 10 s.
	/// </summary>
	IEnumerator SliderUpdateBool()
	{
		yield return new WaitForSeconds(10f);
		updateSlider = false;
	}

	IEnumerator AttackBool()
	{
		yield return new WaitForSeconds(0.5f);
		isAttacking = false;
	}
	/// <summary>
	/// Overlapping calls behave the same way: a second sniff at 3 s still ends the window at 4 s.
	/// </summary>
	IEnumerator SniffBool()
	{
		yield return new WaitForSeconds (4f);
		isSniffing = false;
	}

	IEnumerator ItemFoundBark()
	{
		yield return new WaitForSeconds (0.5f);
		itemFound = false;
		sniffButton.SetActive (false);
	}
	/// <summary>
	/// Hides the sniff button after 0.5 s through ItemFoundBark. After 4 s it starts the found
	/// Enemy running, shows the attack button and shows the chase popup.
	/// </summary>
	IEnumerator ItemFoundBool()
	{
		StartCoroutine (ItemFoundBark());
		yield return new WaitForSeconds (4f);
		
		Debug.Log ("Han Mil Gaya?");
		Enemy.gameObject.GetComponent<EnemyRun>().enabled = true;
		attackButton.SetActive(true);
		poppupText.text = "Follow and catch the criminal.";
		poppup.SetActive (true);
	}
}
