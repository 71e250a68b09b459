using UnityEngine;

/// <summary>
/// The arrow: turns toward target[0] every frame.
/// </summary>
public class LookAt : MonoBehaviour {
	public GameObject[] target = new GameObject[1];

	// Update is called once per frame
	void Update () {
		transform.LookAt (target[0].transform);
	}
}
