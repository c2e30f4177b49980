/*
 * Drives the settings panel. Its sliders feed the AudioManager's music and sound levels, and its
 * delete-progress flow asks for confirmation before it resets the player to the stats snapshot in
 * _GameSaveLoad and reloads the main menu. While the panel is open it sets
 * ResourceCanvas.isSettings, and close clears that flag before it destroys the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class settingsCanvas : MonoBehaviour {

	public GameObject areYouSure;

	private ResourceCanvas rc;
	private AudioManager am;
	public Slider musicSlider;
	public Slider soundSlider;
	private BackgroundAudio ba;
	private _GameSaveLoad gsl;
	private PlayerAnimationController pac;

	// Use this for initialization
	void Start () {
		areYouSure.SetActive(false);
		pac= GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAnimationController>();
		ba = GameObject.Find("BackgroundAudio").GetComponent<BackgroundAudio>();
		gsl = GameObject.FindGameObjectWithTag("GameManager").GetComponent<_GameSaveLoad>();
		print ("ORIGINAL STATS!:"+gsl.os.atk);
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		musicSlider.value = am.musicLevel;
		soundSlider.value = am.soundLevel;

		rc = GameObject.FindGameObjectWithTag("ResourceCanvas").GetComponent<ResourceCanvas>();
		rc.isSettings = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void musicSliderChanged(){
		am.musicLevelChanged(musicSlider.value);
	}
	public void soundSliderChanged(){
		am.soundLevelChanged(soundSlider.value);
	}

	public void deleteProgress(){
		am.playSound("Click");
		areYouSure.SetActive(true);
	}

	public void no(){
		am.playSound("Click");
		areYouSure.SetActive(false);
	}
	/// <summary>
	/// This resets in-memory state only; the black screen covers the one-second wait before
	/// delayedRestart stops the background audio and loads the MainMenuNewGame scene.
	/// </summary>
	public void yes(){
		am.playSound("Click");
		pac.emptyHands();
		gsl.loadOriginalStats();

		Instantiate(Resources.Load("Prefabs/BlackScreen"));
		StartCoroutine(delayedRestart(1));		
	
	}
	public void close(){
		am.playSound("Click");
		rc.isSettings = false;
		Destroy(gameObject);
	}
	IEnumerator delayedRestart(float delay){
		yield return new WaitForSeconds(delay);
		ba.stopAll();

		Application.LoadLevel("MainMenuNewGame");
	}


}
