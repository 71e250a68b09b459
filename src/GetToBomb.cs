/*
 * Each frame, walks this object toward the bomb until within distance, then hides the in-game UI,
 * shows the defuse button and loops the plant animation.
 */
using UnityEngine;

public class GetToBomb : MonoBehaviour {

    public GameObject UI_inGame;
    public GameObject UI_defuseButton;

	public Transform bomb;
	private Transform _transform;
	public float distance;

	// Use this for initialization
	void Start () {
		_transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(_transform.position,bomb.position) > distance){
		_transform.LookAt(bomb.position);
		// LookAt has just aimed local forward at the bomb, so this moves 7 units per second
		// straight toward it.
		_transform.Translate(0,0,7*Time.deltaTime);
		}
		else{ 
            UI_inGame.SetActive(false);
            UI_defuseButton.SetActive(true);

            animation.wrapMode = WrapMode.Loop;
			animation.CrossFade ("plant");
		}
	}
}
