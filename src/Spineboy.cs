/*
 * Queues jump after 2 s and then looping run on track 0, logs events and track ends, and restarts
 * jump then run on click.
 */
using UnityEngine;

public class Spineboy : MonoBehaviour {
	SkeletonAnimation skeletonAnimation;

	public void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.Event += Event;
		skeletonAnimation.state.End += (state, trackIndex) => {
			Debug.Log("start: " + state.GetCurrent(trackIndex));
		};
		skeletonAnimation.state.AddAnimation(0, "jump", false, 2);
		skeletonAnimation.state.AddAnimation(0, "run", true, 0);
	}

	public void Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		Debug.Log(trackIndex + " " + state.GetCurrent(trackIndex) + ": event " + e + ", " + e.Int);
	}

	public void OnMouseDown() {
		// SetAnimation replaces track 0 at once; the zero-delay AddAnimation queues run after
		// jump.
		skeletonAnimation.state.SetAnimation(0, "jump", false);
		skeletonAnimation.state.AddAnimation(0, "run", true, 0);
	}
}
