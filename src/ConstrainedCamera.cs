/*
 * Each LateUpdate, follows target at offset, clamps the goal to the min–max box per axis, and
 * eases toward it.
 */
using UnityEngine;

public class ConstrainedCamera : MonoBehaviour {

	public Transform target;
	public Vector3 offset;
	public Vector3 min;
	public Vector3 max;
	public float smoothing = 5f;

	void Start() {	}

	void LateUpdate() {
		Vector3 retPos = (target.position + offset);
		retPos.x = Mathf.Clamp (retPos.x, min.x, max.x);
		retPos.y = Mathf.Clamp (retPos.y, min.y, max.y);
		retPos.z = Mathf.Clamp (retPos.z, min.z, max.z);
		// Moves a fraction of the remaining gap per frame, for example 5 × 0.02 s = 10%.
		transform.position = Vector3.Lerp (transform.position, retPos, smoothing * Time.deltaTime);
	}
}
