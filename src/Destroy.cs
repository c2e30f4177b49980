/*
 * Removes its own GameObject destroyTimer seconds after Start runs.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {
	
	public float destroyTimer;
	
	// Use this for initialization
	void Start () {
		StartCoroutine (delayedDestroy (destroyTimer));
	}
	
	private IEnumerator delayedDestroy(float delay){
		yield return new WaitForSeconds(delay);
		Destroy (this.gameObject);
		
	}
}
