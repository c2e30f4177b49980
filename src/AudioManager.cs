/*
 * Plays game sounds by string key, either by instantiating a prefab from
 * Resources/Prefabs/IndividualAudio or by playing one of this object's own AudioSources by fixed
 * index, and holds the music and sound levels. Start keeps the object across scene loads, finds
 * BackgroundAudio, collects the AudioSources and applies soundLevel to them. Volume callbacks send
 * music to BackgroundAudio and sound to the local sources, while delayedPlaySound runs playSound
 * after a wait as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//Audio manager in charge of which sounds play in game.
public class AudioManager : MonoBehaviour {
	/// <summary>
	/// Filled in component order on this GameObject; playSound's indices rely on that order, so
	/// adding or reordering sources changes which clip each key plays.
	/// </summary>
	AudioSource[] audio;
	BackgroundAudio ba;
	public float soundLevel;
	public float musicLevel;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
		ba = GameObject.Find ("BackgroundAudio").GetComponent<BackgroundAudio> ();
		audio = GetComponents<AudioSource> ();
		setLevels ();
	}

    /// <summary>
    /// Every check runs; keys are exact, case-sensitive matches, and a key matching none plays
    /// nothing.
    /// </summary>
    public void playSound(string s) {
        if (s == "Punch1")
        {
            // Spawned prefabs are separate objects; setLevels only adjusts this object's own
            // sources, not these.
            Instantiate(Resources.Load("Prefabs/IndividualAudio/PunchAudio"));
        }
        if (s == "Punch2")
        {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Punch2Audio"));
        }
        if (s == "Punch3")
        {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Punch3Audio"));
        }
        if (s == "Punch4")
        {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Punch4Audio"));
        }
        if (s == "Kick")
        {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/KickAudio"));
        }
        if (s == "Click") {
            audio[5].Play();
        }
        if (s == "BossSiren") {
            audio[6].Play();
        }
		if (s == "LevelUp") {
			audio [7].Play ();
		}
		if (s == "Gun") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/GunAudio"));
        }
		if (s == "AlienGun") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/AlienGunAudio"));
        }
		if (s == "SoulPickup") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/SoulAudio"));
        }
		// Loads the same prefab as "Punch1".
		if (s == "IndividualPunch") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/PunchAudio"));
        }
        if (s == "SellItem") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/SellItem"));
        }
		if (s == "Death") {
			audio [11].Play ();
		}
		if (s == "InventoryFull") {
			audio [12].Play ();
		}
		if (s == "UpgradePurchased") {
			audio [13].Play ();
		}
		if (s == "Defeat") {
			audio [14].Play ();
		}
		if (s == "Victory") {
			audio [15].Play ();
		}
		if (s == "Sword1") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Sword1Audio"));
        }
		if (s == "Sword2") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Sword2Audio"));
        }
		if (s == "Sword3") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/Sword3Audio"));
        }
		if (s == "NewWave") {
			audio [19].Play ();
		}
		if (s == "Equip") {
			audio [20].Play ();
		}
		if (s == "Shotgun") {
            Instantiate(Resources.Load("Prefabs/IndividualAudio/ShotgunAudio"));
        }

    }
    public void musicLevelChanged(float f) {
		musicLevel = f;
		// Music is passed through unscaled, unlike the sound level.
		ba.setVolume (musicLevel);
		print ("Music Lev Changed to:" + f);
	}
	public void soundLevelChanged(float f){
		// For example, a slider value of 1 stores 0.7 and sets every local source to 0.7.
		f *= .7f;
		soundLevel = f;
		setLevels ();
		print ("Sound Lev Changed to:" + f);

	}
	/// <summary>
	/// Relies on audio having been filled by Start.
	/// </summary>
	void setLevels(){
		foreach(AudioSource a in audio){
			a.volume = soundLevel;
		}
	}
	/// <summary>
	/// Has to be run with StartCoroutine; AnimationController starts it on its own object.
	/// </summary>
	public IEnumerator delayedPlaySound(float delay, string s) {
		yield return new WaitForSeconds (delay);
		playSound (s);
	}
}
