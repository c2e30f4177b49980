/*
 * On each load of the Battle scene, plays the player's entering animation and, 1.5 seconds later,
 * tells that scene's WaveManager to start the battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class PlayerWalkOn : MonoBehaviour {

	private bool isRidingIn;
	public SkeletonAnimation skeletonAnim;
	private PlayerAnimationController pac;
	
	private WaveManager wm;
	private string scene;


	void Start()
	{
		pac = GetComponent<PlayerAnimationController>();
	}

	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "Battle")
			battleEntrance ();
	}

	public void battleEntrance()
	{
		// The WaveManager is looked up anew on each entrance.
		wm = GameObject.Find ("WaveManager").GetComponent<WaveManager>();
		StartCoroutine(delayedMethod(1.5f));
		pac.setAnimation ("entering");
	}

	IEnumerator delayedMethod(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		wm.startBattle ();
	}
}
