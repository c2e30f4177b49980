/*
 * Pulls a soul drop toward the mouse pointer while the pointer is within the player's magnetPower
 * of it, but only after the drop has collided with something.
 */
using UnityEngine;


public class SoulDrop : MonoBehaviour {

	public float magnetSpeed = 3;
	private Rigidbody rb;
	private bool isSeek;
	private Vector3 targetPos;
	public bool isActive;
	private Player p;
	public int qty;
	private ClickManager_Resources cmr;
	private Vector3 mousePos;
	private bool isUp, isLeft, isRight;

	void Start()
	{
		rb = GetComponent<Rigidbody>();
		p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		cmr = GameObject.Find("Canvas").GetComponent<ClickManager_Resources>();
		// Turns off collisions among objects on layer 0 for the whole physics scene, not just for
		// this drop.
		Physics.IgnoreLayerCollision(0, 0, true);

	}

	void Update()
	{

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

		if (isActive & Physics.Raycast (ray, out hit)) {

			// The pull area is a square, not a circle. With magnetPower 2 and the drop at (0, 0),
			// the pointer's hit point must lie between -2 and 2 on both x and y.
			if (hit.point.x >= this.transform.position.x - p.magnetPower & 
			    hit.point.x <= this.transform.position.x + p.magnetPower &
			    hit.point.y >= this.transform.position.y - p.magnetPower &
			    hit.point.y <= this.transform.position.y + p.magnetPower)
				movetoward (hit.point);
			else
				rb.isKinematic = false;
		} else {
			rb.isKinematic = false;
		}
	}

	private void movetoward(Vector3 targ)
	{
		rb.isKinematic = true;
		// Each frame covers deltaTime times magnetSpeed of the remaining gap, which is about 5% at
		// 60 frames a second and a speed of 3.
		transform.position = Vector3.Lerp (transform.position, targ, Time.deltaTime * magnetSpeed);
	}

	void OnCollisionEnter(Collision collisionInfo) {
		
		isActive = true;
		
	}

}
