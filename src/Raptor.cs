/*
 * Plays "empty" on track 1, then queues "gungrab" with a 2 s delay.
 */
using UnityEngine;

public class Raptor : MonoBehaviour {
	public void Start () 
	{
		SkeletonAnimation a = GetComponent<SkeletonAnimation>();
		a.state.SetAnimation(1, "empty", false);
		a.state.AddAnimation(1, "gungrab", false, 2);
	}
}
