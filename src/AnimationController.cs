/*
 * Drives a Spine skeleton's current animation from game code through setAnimation, and returns it
 * to idle or removes the object when the skeleton fires an "OnComplete" event. Start must run
 * first: it finds the tagged AudioManager and subscribes OnEvent to the animation state. Two flags
 * are shared between setAnimation and the coroutines. isDying blocks later idle and attack
 * requests once death is requested. isCool gates hit so that a hit starts only from idle and not
 * again until the cooldown coroutine restores it. When death completes, the skeleton stops
 * updating, particles spawn at the object and it is destroyed a quarter second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationController : MonoBehaviour
{
	public enum Animations {run, idle, hit, attack1, attack2, attack3, attack4, attack5, attack6, death};

	public string nextAnimation;
	private bool isCool = true;
	private bool isDying = false;
	public Transform graphicsRoot;
	public SkeletonAnimation skeletonAnimation;
	/// <summary>
	/// OnEvent compares against literal strings, so renaming one of these without changing the
	/// matching case there stops that animation's completion from being handled.
	/// </summary>
	[SpineAnimation("", "skeletonAnimation")] string runName = "run";
	[SpineAnimation("", "skeletonAnimation")] string idleName = "idle";
	[SpineAnimation("", "skeletonAnimation")] string hitName = "hit";
	[SpineAnimation("", "skeletonAnimation")] string attack1Name = "attack1";
	[SpineAnimation("", "skeletonAnimation")] string attack2Name = "attack2";
	[SpineAnimation("", "skeletonAnimation")] string attack3Name = "attack3";
	[SpineAnimation("", "skeletonAnimation")] string attack4Name = "attack4";
	[SpineAnimation("", "skeletonAnimation")] string attack5Name = "attack5";
	[SpineAnimation("", "skeletonAnimation")] string attack6Name = "attack6";
	[SpineAnimation("", "skeletonAnimation")] string deathName = "death";
	private AudioManager am;



	void Start ()
	{
		// Requires an object tagged AudioManager in the scene; the death sound is played through
		// it.
		am = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager> ();
		skeletonAnimation.state.Event += OnEvent;
	}

	/// <summary>
	/// The "OnComplete" event has to be keyed inside each Spine animation; only that event name is
	/// acted on.
	/// </summary>
	private void OnEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		string eventName = e.Data.name;
		if (eventName == "OnComplete") {
			switch (skeletonAnimation.AnimationName) {
				case "hit": 
					skeletonAnimation.loop = true;
					if(!isDying) {
						skeletonAnimation.AnimationName = "idle";
					}
					break;
				case "death":
					// Disabling the component stops the skeleton updating while the particles play
					// and the destroy delay runs.
					skeletonAnimation.enabled = false;
					GameObject d = Instantiate (Resources.Load ("Prefabs/DeathParticles")) as GameObject;
					d.transform.position = transform.position;
					StartCoroutine(delayedDestroy(0.25f));
					break;
				// Finished attacks return to idle without the isDying check used elsewhere.
				case "attack1": skeletonAnimation.AnimationName = "idle"; break;
				case "attack2": skeletonAnimation.AnimationName = "idle"; break;
				case "attack3": skeletonAnimation.AnimationName = "idle"; break;
				case "attack4": skeletonAnimation.AnimationName = "idle"; break;
				case "attack5": skeletonAnimation.AnimationName = "idle"; break;
				case "attack6": skeletonAnimation.AnimationName = "idle"; break;

				default: 
					break;
			}
		}
	}


	/// <summary>
	/// Sets the sorting order of the first MeshRenderer on this object or its children, ordering it
	/// against other renderers in the same sorting layer.
	/// </summary>
	public void setLayer(int i){
		GetComponentInChildren<MeshRenderer> ().sortingOrder = i;
	}



	/// <summary>
	/// Once isDying is set, idle and attack requests are ignored; run and death are always applied.
	/// </summary>
	public void setAnimation(Animations a) {
		switch (a) {
		case Animations.run:
			skeletonAnimation.AnimationName = runName;
			break;
		case Animations.attack1:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack1Name;
			}
			break;
		case Animations.attack2:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack2Name;
			}
			break;
		case Animations.attack3:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack3Name;
			}
			break;
		case Animations.attack4:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack4Name;
			}
			break;
		case Animations.attack5:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack5Name;
			}
			break;
		case Animations.attack6:
			if (!isDying) {
				skeletonAnimation.AnimationName = attack6Name;
			}
			break;
		case Animations.idle:
			if (!isDying) {
				skeletonAnimation.AnimationName = idleName;
			}
			break;
		case Animations.hit:
			// For example, a hit at 0 s shows hit, delayedIdle returns to idle at 0.2 s and clears
			// isCool, and delayedCoolDown sets isCool again at 0.35 s, so further hits are refused
			// until then.
			if (skeletonAnimation.AnimationName == idleName && isCool) {
				skeletonAnimation.AnimationName = hitName;
				StartCoroutine (delayedIdle (0.2f));
				StartCoroutine(delayedCoolDown(0.35f));
			}
			break;
		case Animations.death:
			// The coroutine runs on this component, so it stops if this object is destroyed first.
			StartCoroutine (am.delayedPlaySound (0.2f, "Death"));
			skeletonAnimation.AnimationName = deathName;
			isDying = true;
			break;
		default:
			break;
		}
	}

	IEnumerator delayedIdle(float delay) {
		yield return new WaitForSeconds (delay);
		if (!isDying) {
			skeletonAnimation.AnimationName = idleName;
		}
		// Clears isCool even while dying, leaving delayedCoolDown to restore it.
		isCool = false;

	}

	IEnumerator delayedCoolDown(float delay) {
		yield return new WaitForSeconds (delay);
		isCool = true;

	}

	IEnumerator delayedDestroy(float delay) {
		yield return new WaitForSeconds (delay);
		Destroy (this.gameObject);

	}

	void destroy() {
		Destroy (this.gameObject);
	}


}
