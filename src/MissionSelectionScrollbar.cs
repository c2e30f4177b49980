/*
 * Moves the main camera along x as this scrollbar changes, keeping the origin object's y and z.
 */
using UnityEngine;

public class MissionSelectionScrollbar : MonoBehaviour
{

	UnityEngine.UI.Scrollbar sb;
	public float worldSpace0;
	public float worldSpace1;
	public GameObject origin;

	Vector3 originVector3;
	float worldSpaceDistance;
	float posX;
	Transform t;

	void Start ()
	{
		originVector3 = origin.transform.position;
		sb = GetComponent<UnityEngine.UI.Scrollbar> ();
		t = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Transform> ();
		worldSpaceDistance = worldSpace1 - worldSpace0;
		// Called once here so the camera matches the bar's starting value.
		barMoved ();
	}

	public void barMoved ()
	{
		// The value maps linearly from worldSpace0 to worldSpace1: with 0 and 20, a value of 0.25
		// puts the camera at x 5.
		posX = worldSpaceDistance * sb.value;
		posX += worldSpace0;
		t.position = new Vector3 (posX, originVector3.y, originVector3.z);
	}
}
