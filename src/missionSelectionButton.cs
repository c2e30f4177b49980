/*
 * Shows a mission button as unlocked or locked, depending on whether its name appears in the
 * GameManager's unlocked missions list.
 */
using UnityEngine;

public class missionSelectionButton : MonoBehaviour {

	public new string name;
	public bool isUnlocked;
	private SpriteRenderer icon;
	private GameManager gm;
	

	public GameObject txt1;
	public GameObject txt2;

	// Use this for initialization
	void Start () {
		icon = GetComponent<SpriteRenderer>();

		gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

		// The loop only ever sets isUnlocked to true, so a button marked unlocked in the Inspector
		// stays unlocked.
		foreach(string id in gm.missionsUnlocked){

			if(id == name){
				print("Is UNLOCKED:"+id);
				isUnlocked = true;

			}
		}


		if(isUnlocked == true){
			icon.sprite = Resources.Load<Sprite>("Prefabs/MissionIcons/"+name);
			

		}
		else{
			print("SHOULD BE LOCKED");
			txt1.SetActive(false);
			txt2.SetActive(false);
			icon.sprite = Resources.Load<Sprite>("Prefabs/MissionIcons/Locked");

		}

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
