using UnityEngine;
using System.Collections;
using Spine.Unity;

/// <summary>
/// Keeps the skeleton disabled except for a brief window after a hit, so the pot only animates when
/// struck.
/// </summary>
public class PotAnimationController : MonoBehaviour {

	public string nextAnimation;

	private bool isCool = true;
	private bool isDying;
	[SpineAnimation("", "skeletonAnimation")]
	private string hitName = "4";


	public Transform graphicsRoot;
	public SkeletonAnimation skeletonAnimation;

	public enum Animations
	{
		hit
	}

	void Start()
	{
		StartCoroutine (delayedAnimationDisable (0.1f));
	}

	public void setAnimation(Animations a)
	{

		switch(a.ToString())
		{

		case "hit":
			skeletonAnimation.enabled = true;
			// Every hit starts its own timer, so an earlier timer can disable the skeleton before
			// a later hit's half second ends.
			StartCoroutine (delayedAnimationDisable (0.5f));
			break;
		
		}

	}

	IEnumerator delayedAnimationDisable(float delay)
	{
		yield return new WaitForSeconds(delay);
		skeletonAnimation.enabled = false;
	}

}
