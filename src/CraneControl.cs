/*
 * Moves a crane sideways from a touch stick and runs its hook animations for picking up and
 * unloading a container. The pickingUp flag blocks stick movement and new pick or unload requests
 * until the timed coroutines clear it. Trigger callbacks set aboveContainer and inDropZone, which
 * decide whether a pick attaches the container and whether an unload completes the level.
 */
using UnityEngine;
using System.Collections;

public class CraneControl : MonoBehaviour {

	public GameManager gameManager;
	public TouchController leftStick;
	public GameObject hook;
	public GameObject container;
	/// <summary>
	/// While true, Update ignores the stick, and PickContainer and Unload return at once.
	/// </summary>
	public bool pickingUp;
	public bool aboveContainer;
	public bool inDropZone;
	public GameObject pickupButton;
	public GameObject unloadButton;

	// Use this for initialization
	void Start () {
		pickingUp = false;
		aboveContainer = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (pickingUp == false)
		{
		// The clamp runs before this frame's move, so x can pass a bound by one frame's step until
		// the next frame.
		if (transform.localPosition.x < -125f)
		{
			transform.localPosition = new Vector3 (-124f, transform.localPosition.y, transform.localPosition.z);
		}
		if (transform.localPosition.x > 171.7)
		{
			transform.localPosition = new Vector3 (171.7f, transform.localPosition.y, transform.localPosition.z);
		}
		// Full stick deflection moves 50 units per second: with an axis value of 1 and a deltaTime
		// of 0.02, x drops by 1.
		transform.localPosition = new Vector3 (transform.localPosition.x - leftStick.GetAxis("Vertical") * Time.deltaTime * 50, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void PickContainer ()
	{
		if (pickingUp == false)
		{
			pickingUp = true;
			animation.clip = animation["HookDown"].clip;
			animation.wrapMode = WrapMode.Once;
			animation.Play();
			StartCoroutine(GoBackUp());
		}
	}

	IEnumerator GoBackUp ()
	{
		yield return new WaitForSeconds(2);
		if (aboveContainer == true)
		{
			// Parenting the container to the hook makes it follow the hook's animation and the
			// crane's later moves.
			container.transform.parent = hook.transform;
			pickupButton.SetActive(false);
			unloadButton.SetActive(true);
		}
		animation.clip = animation["HookUp"].clip;
		animation.wrapMode = WrapMode.Once;
		animation.Play();
		yield return new WaitForSeconds(1);
		// The lock clears about 3 seconds after the pick began.
		pickingUp = false;
	}

	IEnumerator GoBackUpWrong ()
	{
		yield return new WaitForSeconds(2);
		animation.clip = animation["WrongHookUp"].clip;
		animation.wrapMode = WrapMode.Once;
		animation.Play();
		yield return new WaitForSeconds(1);
		pickingUp = false;
	}

	public void Unload ()
	{
		if (pickingUp == false)
		{
			pickingUp = true;
			if (inDropZone == true)
			{
				animation.clip = animation["Unload"].clip;
				animation.wrapMode = WrapMode.Once;
				animation.Play();
				// The timer is stopped as soon as the unload starts, and the level completes 2
				// seconds later.
				gameManager.allowTimer = false;
				StartCoroutine(LevelCompleteCoroutine());
			}
			else
			{
				animation.clip = animation["WrongHookDown"].clip;
				animation.wrapMode = WrapMode.Once;
				animation.Play();
				StartCoroutine(GoBackUpWrong());
			}
		}
	}

	IEnumerator LevelCompleteCoroutine ()
	{
		yield return new WaitForSeconds(2);
		// Starting by string name requires gameManager to have a coroutine method named
		// LevelComplete.
		gameManager.StartCoroutine("LevelComplete");
	}

	IEnumerator LevelFailedCoroutine ()
	{
		yield return new WaitForSeconds(2);
		gameManager.StartCoroutine("LevelFailed");
	}

	void OnTriggerEnter(Collider col)
  	{
		if (col.gameObject.CompareTag ("ContainerToPick"))
		{
			aboveContainer = true;
		}
		if (col.gameObject.CompareTag ("ContainerDropZone"))
		{
			inDropZone = true;
		}
  	}

	void OnTriggerExit(Collider col)
  	{
		if (col.gameObject.CompareTag ("ContainerToPick"))
		{
			aboveContainer = false;
		}
		if (col.gameObject.CompareTag ("ContainerDropZone"))
		{
			inDropZone = false;
		}
  	}
}
