using UnityEngine;
using System.Collections;

public class chestAnimationController : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	private bool isCool = true;
	public string nextAnimation;
	[SpineAnimation("", "skeletonAnimation")]
	private string hitName = "1";
	private bool isDying;
	public Transform graphicsRoot;
	public enum Animations
	{
		hit
	}

	// Use this for initialization
	void Start () {
		// The skeleton plays for 0.1 s and then freezes until a hit. Each hit enables it and
		// replaces any earlier timer with its own 0.5 s one.
		StartCoroutine(delayedAnimationDisable(0.1f));
	
	}
	public void setAnimation(Animations a){

		switch (a)
		{
		case Animations.hit:
			skeletonAnimation.enabled = true;
			StopAllCoroutines();
			StartCoroutine (delayedAnimationDisable (.5f));

			break;

		}
	}

		
	IEnumerator delayedAnimationDisable(float delay){

	
		yield return new WaitForSeconds(delay);
		skeletonAnimation.enabled = false;

	}

}
