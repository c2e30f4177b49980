/*
 * Handles input on the mission select screen. A left click on a mission object stores that
 * object's tag in GameManager.currentMission, plays a click, covers the screen with the
 * BlackScreen prefab and loads the Battle scene one second later. GrandChase is only accepted when
 * gm.missionsUnlocked contains it. BackgroundAudio reads currentMission after the load to choose
 * the battle music.
 */
using UnityEngine;
using System.Collections;

public class ClickManager_MissionSelection : MonoBehaviour {
    //
    //A class for handling input in the game.  Mouse and Keyboard
    //

	private GameManager gm;
	
	private AudioManager am;
	
	// Use this for initialization
	void Start () {
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

	}
	
	// Update is called once per frame
	void Update () {
		
		Ray ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;

		if(Physics.Raycast(ray1,out hit)){
			if (Input.GetMouseButtonDown (0)) {
				if(hit.collider.gameObject.tag == "FightClub")
				{
					gm.currentMission = hit.collider.gameObject.tag;

					am.playSound("Click");
					Instantiate (Resources.Load ("Prefabs/BlackScreen"));
					StartCoroutine(delayedLoadScene(1f,"Battle"));
				}
				if(hit.collider.gameObject.tag == "GrandChase" && gm.missionsUnlocked.Contains("GrandChase"))
				{
					gm.currentMission = hit.collider.gameObject.tag;
					am.playSound("Click");
					Instantiate (Resources.Load ("Prefabs/BlackScreen"));
					StartCoroutine(delayedLoadScene(1f,"Battle"));
				}
				if(hit.collider.gameObject.tag == "StreetRiot")
				{
					gm.currentMission = hit.collider.gameObject.tag;
					am.playSound("Click");
					Instantiate (Resources.Load ("Prefabs/BlackScreen"));
					StartCoroutine(delayedLoadScene(1f,"Battle"));
				}
			}
		}
	}
	
	
	/// <summary>
	/// The wait lets the click sound and overlay play before Application.LoadLevel replaces the
	/// scene.
	/// </summary>
	private IEnumerator delayedLoadScene(float delay,string s){
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(s);
	}
}
