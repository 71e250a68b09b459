/*
 * Each frame, when the dog is more than 15 units away, the character faces it, moves 0.1 units
 * forward and sets the Animator's "speed" to 0.3. Otherwise it sets "speed" to 0.
 */
using UnityEngine;

public class FollowDog : MonoBehaviour {

	private Animator animator;
	public Transform dog;
	Transform _transform;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		_transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(_transform.position,dog.position) > 15)
		{
			animator.SetFloat("speed",0.3f);
			_transform.LookAt(dog.position);
			_transform.Translate(0,0,0.1f);
		}
		else
		{
			animator.SetFloat("speed",0f);
		}
	}
}
