/*
 * Fakes floating by moving an object up and down. floatTween raises waterLevel by 0.5, lowers it
 * 1.4 seconds later, and repeats; floatTween2 lifts the cached transform 0.5 units and brings it
 * back over many frames. Start fills the transform cache that floatTween2 needs.
 */
using UnityEngine;
using System.Collections;

public class BoatFloat : MonoBehaviour
{
  public float waterLevel = 0.0f;
  public float floatHeight = 0.0f;
  public Vector3 buoyancyCentreOffset;
  public Transform _transformCache;
  public float bounceDamp = 0.0f;
  /// <summary>
  /// While false, a bob is running and new floatTween2 calls do nothing.
  /// </summary>
  private bool done = true;
  void Start ()
  {
		_transformCache = this.transform;
  }

  void Update ()
  {
  }

  public IEnumerator floatTween() {
  	// A Lerp with t of 1 returns its end value, so waterLevel jumps at once.
  	waterLevel = Mathf.Lerp(waterLevel, waterLevel + 0.5f, 1);
  	yield return new WaitForSeconds (1.4f);
  	waterLevel = Mathf.Lerp(waterLevel, waterLevel - 0.5f, 1);
  	yield return new WaitForSeconds (1.4f);
  	StartCoroutine("floatTween");
  }

  public IEnumerator floatTween2() {
  	yield return new WaitForSeconds (0.0f);
  	Debug.Log("doing");
  	if(done) {
  	Debug.Log("doing doing");
  		done = false;
  		float tempY = _transformCache.position.y;
  		// Steps of 0.01 make each half last about 100 frames.
  		for(float i = 0; i <= 1; i += 0.01f) {
  			_transformCache.position = new Vector3(_transformCache.position.x, Mathf.Lerp(tempY, tempY + 0.5f, i), _transformCache.position.z);
  			yield return null;
  		}
  		tempY = _transformCache.position.y;
	  	for(float i = 0; i <= 1; i += 0.01f) {
  			_transformCache.position = new Vector3(_transformCache.position.x, Mathf.Lerp(tempY, tempY - 0.5f, i), _transformCache.position.z);
  			yield return null;
  		}
  		done = true;
  	}
		
  }
}
