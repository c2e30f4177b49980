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
			// Every hit replaces any earlier timer, so the skeleton plays a full half second after
			// the latest hit.
			StopAllCoroutines();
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
