using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Starts another timer on every active frame; the first to finish hides it.
		if(this.gameObject.activeInHierarchy)
			StartCoroutine(Disable());
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds (3);
		this.gameObject.SetActive(false);
	}
}
