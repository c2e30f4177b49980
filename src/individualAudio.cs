using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class individualAudio : MonoBehaviour {

	private AudioManager am;
	public bool isSound;
	public bool isMusic;
	public float delayLevelCheck;
	public float offsetVolume;
	public AudioSource audio;

	// Use this for initialization
	void Start () {
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		audio = GetComponent<AudioSource>(); 

		// offsetVolume is added here and again by the delayed check. If both flags are set,
		// music wins because it is assigned last.
		if(isSound == true){

			audio.volume = am.soundLevel+offsetVolume;

		}
		if (isMusic== true){
			audio.volume = am.musicLevel+offsetVolume;

		}
		// A delay of zero or less skips the later recheck.
		if (delayLevelCheck>0){
			StartCoroutine(delayedSetLevel(delayLevelCheck));
		}
	}

	public IEnumerator delayedSetLevel(float delay){

		yield return new WaitForSeconds(delay);
		if(isSound == true){

			audio.volume = am.soundLevel+offsetVolume;
			
		}
		if (isMusic== true){
			audio.volume = am.musicLevel+offsetVolume;
			
		}

	}

}
