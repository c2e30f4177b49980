/*
 * Plays background music that carries on across scene loads. selectMusic waits, adds a random
 * pause and picks a track for the scene or mission. musicPlay starts the matching AudioSource and
 * schedules musicEnd, which picks the next track once the clip plus three seconds has passed. The
 * shared currentClip field lets an old end timer see that a newer track has started, and stopAll
 * cancels all pending coroutines before a Battle scene picks its music. Track names map to fixed
 * indices in the audio array, so the AudioSource components must be in that order.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BackgroundAudio : MonoBehaviour
{

	private AudioManager am;
	private GameManager gm;
	private string currentClip;
	public float delayLevelCheck;
	public float offsetVolume;
	/// <summary>
	/// Filled from this object's AudioSource components in component order; musicPlay reads indices
	/// 0 to 4, so at least five sources are needed.
	/// </summary>
	public AudioSource[] audio;
	AudioClip ac;
	float length;
	// Use this for initialization
	void Start () {
		// Keeping this object alive across scene loads is what lets OnLevelWasLoaded and pending
		// musicEnd timers keep running between the Resources and Battle scenes.
		DontDestroyOnLoad (this);
		gm = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager>();
		am = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager>();
		audio = gameObject.GetComponents<AudioSource> ();
		setVolume (am.musicLevel);

	}

	public void selectMusicWrapper(float delay2,string s, float maxPause)
	{
		StartCoroutine (selectMusic (0, "Resources",0));
	}

	public IEnumerator selectMusic(float delay2,string s, float maxPause)
	{
		print ("selectMusic:" + s +" delay:"+delay2 + " maxPause:"+maxPause);
		yield return new WaitForSeconds (delay2);
		int song;
		print ("delay over");
		// Uses the float overload, so a maxPause of 0 gives no pause, while the 60 or 30 passed by
		// musicEnd gives a gap of up to that many seconds between songs.
		float pause = Random.Range (0, maxPause);
		print ("Load:" + s + " maxpause:" + maxPause + " actual pause:" + pause );
		switch (s) {

		case "FightClub":
			// The int overload excludes the upper bound, so song is 1 or 2 and each track has an
			// even chance.
			song = Random.Range(1,3);
			if(song == 1)
			{
				StartCoroutine(musicPlay(pause,"FightClub1"));
			}
			if(song == 2)
			{
				StartCoroutine(musicPlay(pause,"FightClub2"));

			}
			break;
		case "Resources":
			song = Random.Range(1,3);
			if(song == 1)
			{
				StartCoroutine(musicPlay(pause,"Resources1"));
			}
			if(song == 2)
			{
				StartCoroutine(musicPlay(pause,"Resources2"));

			}
			break;
		case "GrandChase":
			StartCoroutine(musicPlay(pause,"GrandChase1"));
			break;
		}
	}

	public void stopAll()
	{
		// Stops every source on this object, and every pending track and end timer, so a new
		// scene's track never overlaps the previous one.
		StopAllCoroutines();
		foreach(AudioSource a in audio)
		{
			a.Stop();
		}
	}

	//Called from menu
	public void setVolume(float v)
	{
		print ("Setting all volumes!");

		foreach(AudioSource a in audio)
		{
			a.volume = am.musicLevel;
		}


	}
	void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName == "Resources") {
		}
		// Battle music follows gm.currentMission, which the mission selection screen sets before
		// loading this scene.
		if (Application.loadedLevelName == "Battle") {
			stopAll();
			if(gm.currentMission == "FightClub"){
				print ("FIGHT CLUB Music!");
				StartCoroutine(selectMusic(0,"FightClub",0));
			}
			if(gm.currentMission == "GrandChase"){
				print ("Grand Chase Music!");
				StartCoroutine(selectMusic(0,"GrandChase",0));
			}
			
		}
	}


	public IEnumerator musicPlay(float delay, string s)
	{
		print("Pause for:"+delay+" and then play:"+s);
		yield return new WaitForSeconds (delay);
		length = 0;

		switch (s) {
		case "FightClub1":
			audio[0].Play();
			length = audio[0].clip.length;
			break;
		case "FightClub2":
			audio[1].Play();
			length = audio[1].clip.length;
			break;
		case "Resources1":
			audio[2].Play();
			length = audio[2].clip.length;
			break;
		case "GrandChase1":
			audio[3].Play();
			length = audio[3].clip.length;
			print ("Length of this clip is:"+length);
			break;
		case "Resources2":
			audio[4].Play();
			length = audio[4].clip.length;
			break; 
		}
		currentClip = s;
		// The timer runs three seconds past the clip length, so a 120 s clip gives 123 s before
		// the next pick.
		StartCoroutine (musicEnd (length + 3, currentClip));
	}

	public IEnumerator musicEnd(float delay,string clip){

		yield return new WaitForSeconds (delay);
		// Each musicPlay call overwrites currentClip, so an older timer whose clip no longer
		// matches ends without starting anything.
		if(clip == currentClip){
			print ("Song ended");
			//pause between plays
			if (Application.loadedLevelName == "Resources") {
				StartCoroutine (selectMusic (0f, "Resources",60f));
			}
			if (Application.loadedLevelName == "Battle") {
				if(gm.currentMission == "FightClub"){
					print ("FIGHT CLUB Music!");
					StartCoroutine(selectMusic(0,"FightClub",30));
				}
				if(gm.currentMission == "GrandChase"){
					print ("Grand Chase Music!");
					StartCoroutine(selectMusic(0,"GrandChase",30));
				}
				
			}
		}
	}
	public IEnumerator delayedSetVolume(float delay){
		yield return new WaitForSeconds (delay);

	}
}
