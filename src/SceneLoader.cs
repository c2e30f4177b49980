/*
 * Loads scenes from buttons or from the first key press, and switches the background music when
 * leaving a battle or the main menu. A key press spawns a black screen and loads anyKeyScene one
 * second later.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;

public class SceneLoader : MonoBehaviour {

	private Player p;
	public bool isPressAnyKey;
	public string anyKeyScene;

	private AudioManager am;
	private BackgroundAudio ba;

	void Start()
	{

		am = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager> ();
		ba = GameObject.Find("BackgroundAudio").GetComponent<BackgroundAudio>();


	}

	void Update()
	{
	
		// Input.anyKeyDown is true only on the frame of a press, and the flag is cleared, so only
		// the first press starts a fade and load.
		if (isPressAnyKey & Input.anyKeyDown) {

			isPressAnyKey = false;
			p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			am.playSound("Click");
			GameObject.Instantiate(Resources.Load("Prefabs/BlackScreen"));
			StartCoroutine(delayedLoadScene(1f,anyKeyScene));


		}
	}
	
	public void loadScene(string s)
	{
		Application.LoadLevel (s);
	}
	
	public void openURL(string s)
	{
		Application.OpenURL (s);
	}
	
	public void clickAndLoadScene(string s)
	{
		am.playSound ("Click");

		// Music from Battle or Reward is stopped before leaving, and going to Resources starts its
		// track before the load.
		if (Application.loadedLevelName == "Battle" || Application.loadedLevelName == "Reward") {

			print ("Leaving Battle or Reward, and heading for: s:" + s);
			ba.stopAll();

			if (s == "Resources")
			{
				print ("if s== resourcers");
				ba.selectMusicWrapper (0,"Resources",0);
			}

		}
		Application.LoadLevel (s);
	}

	IEnumerator delayedLoadScene(float delay, string s)
	{

		//"MainMenu" loading to resources
		if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "MainMenuNewGame") {
			print ("Coming from MainMenu or New Main Menu");
			StartCoroutine (ba.selectMusic (0, "Resources", 0));
		}

		yield return new WaitForSeconds(delay);
		Application.LoadLevel (s);
	}
}
