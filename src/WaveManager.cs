/*
 * Runs a mission of 20 waves for the mission name stored on the game manager. Start finds the
 * scene objects, shows that mission's scenery and sets the wave to 1, and startBattle clears the
 * session tallies and loads that wave. loadWave fills a new Wave with an enemy prefab name for
 * each of four spawn slots and a count of enemies from a fixed table for each mission. It then
 * either shows the wave text and spawns at once, or runs a boss intro that spawns later. Each
 * enemyDestroyed call lowers the count; at zero the next wave loads, or after the final boss wave
 * the result is recorded and the reward scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WaveManager : MonoBehaviour {
	
	//Environment
	public GameObject envFightClub;
	public GameObject envRiot;
	public GameObject envBus;
	
	//Enemy positions
	public GameObject epL1;
	public GameObject epL2;
	public GameObject epR1;
	public GameObject epR2;
	
	//Waypoints
	public GameObject wpL1;
	public GameObject wpL2;
	public GameObject wpR1;
	public GameObject wpR2;

	//Enemies
	private GameObject enemyL1;
	/// <summary>
	/// Filled in startEnemies each time its slot spawns an enemy, and overwritten by the next spawn
	/// in that slot.
	/// </summary>
	private GameObject enemyL2;
	private GameObject enemyR1;
	private GameObject enemyR2;

	private GameManager gm;
	private AudioManager am;
	private Text waveRemain;
	private Player p;

	//Animator for "Wave" and "Wave X" text
	private Animator animWaveText;
	/// <summary>
	/// Wave banner texts: normal waves write "WAVE" and the number into them, and boss waves blank
	/// all three.
	/// </summary>
	private Text txtWaveName;
	private Text txtWaveBoss;
	private Text txtWaveNumber;
	
	/// <summary>
	/// The wave in play. loadWave replaces it with a new object, and enemyDestroyed counts its
	/// enemyCount down.
	/// </summary>
	public Wave w = new Wave();
	
	// Use this for initialization
	void Start () {
        // Each lookup chains GetComponent onto a search by tag or by name, so a missing object
        // throws here. Player and game manager must be found before loadEnvironment, which reads
        // gm.currentMission and may move the player.
        p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		//HUD
		waveRemain = GameObject.FindGameObjectWithTag ("WavesRemainText").GetComponent<Text> ();

		//Audio Manager
		am = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager> ();

		//GameManager
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();

		//Load necessary environment
		loadEnvironment ();

		//Start with first wave
		gm.currentWave = 1;

		//Wave Texts
		txtWaveName = GameObject.Find ("WaveText").GetComponent<Text> ();
		txtWaveBoss = GameObject.Find ("WaveBossText").GetComponent<Text> ();
		txtWaveNumber = GameObject.Find ("WaveNumberText").GetComponent<Text> ();
		
		// The animator is found by the tag "WaveText", while txtWaveName above is found by the
		// object name "WaveText".
		animWaveText = GameObject.FindGameObjectWithTag ("WaveText").GetComponent<Animator> ();

	}
	
	/// <summary>
	/// Needs Start to have run, since it uses gm and loadWave uses the HUD references. It loads
	/// gm.currentWave, which Start sets to 1.
	/// </summary>
	public void startBattle() {
		//clear Xp charts
		gm.xpEarnedInSession = 0;
		gm.soulsEarnedInSession = 0;
		gm.invEarnedInSession.Clear ();

		//load first wave
		loadWave (gm.currentWave, gm.currentMission);
	}

	/// <summary>
	/// Mission names other than the three below change no scenery. GrandChase also raises the
	/// player to 7, the plane to 6.25, and all spawn points and waypoints to 6.75.
	/// </summary>
	private void loadEnvironment() {
		// Looked up on every call, but used only in the GrandChase branch.
		GameObject plane = GameObject.Find ("Plane");

		print ("GM MAP=" + gm.currentMission);

		if (gm.currentMission == "FightClub") {
			envFightClub.SetActive (true);
		}
		
		if (gm.currentMission == "StreetRiot") {
			envRiot.SetActive(true);
		}

		
		if (gm.currentMission == "GrandChase") {
			envBus.SetActive(true);
			// Transform.position is a Vector3 struct, so its height is changed by building a new
			// vector from the old x and z and assigning it whole.
			p.transform.position = new Vector3(p.transform.position.x, 7f, p.transform.position.z);
			plane.transform.position = new Vector3(plane.transform.position.x, 6.25f, plane.transform.position.z);

			epL1.transform.position = new Vector3(epL1.transform.position.x, 6.75f,epL1.transform.position.z);
			epL2.transform.position = new Vector3(epL2.transform.position.x, 6.75f,epL2.transform.position.z);
			epR1.transform.position = new Vector3(epR1.transform.position.x, 6.75f,epR1.transform.position.z);
			epR2.transform.position = new Vector3(epR2.transform.position.x, 6.75f,epR2.transform.position.z);
					
			wpL1.transform.position = new Vector3(wpL1.transform.position.x, 6.75f,wpL1.transform.position.z);
			wpL2.transform.position = new Vector3(wpL2.transform.position.x, 6.75f,wpL2.transform.position.z);
			wpR1.transform.position = new Vector3(wpR1.transform.position.x, 6.75f,wpR1.transform.position.z);
			wpR2.transform.position = new Vector3(wpR2.transform.position.x, 6.75f,wpR2.transform.position.z);
		}	
	}
	
	/// <summary>
	/// Wave counter shows wn over a fixed 20, for example "7/20" for wave 7. A new Wave keeps slots
	/// and flags from carrying over from the previous wave, and both boss flags start false so only
	/// the marked cases set them. Each case's enemyCount must equal its number of non-"Empty"
	/// slots, because enemyDestroyed moves on only when the count reaches zero. For example,
	/// FightClub wave 3 fills L1 and R1, so its count is 2. An unknown map name or a wave outside 1
	/// to 20 matches no case and leaves the slots unset.
	/// </summary>
	public void loadWave(int wn, string map) {
		//update HUD text
		waveRemain.text = wn.ToString () + "/20";

		//create new wave
		w = new Wave ();
		w.waveNumber = wn;
		w.isBossWave = false;
		w.isFinalBossWave = false;
		
		//set enemies
		switch(map) {
			// FightClub: waves 10 and 20 are boss waves, and wave 20 is also the final one, which
			// ends the mission.
			case ("FightClub"): 
				switch (wn) {
					case (1) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "StreetThug";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 1;
						break;

					case (2) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "EducatedHooligan";
						w.enemyCount = 1;
						break;

					case (3) :
					w.enemyL1Prefab = "StreetThug";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "StreetThug";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (4) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "EducatedHooligan";
					w.enemyR2Prefab = "EducatedHooligan";
					w.enemyCount = 2;
					break;

					case (5) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "StreetThug";
						w.enemyR1Prefab = "EducatedHooligan";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (6) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "BabyFace";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 1;
					break;

					case (7) :
						w.enemyL1Prefab = "StreetThug";
						w.enemyL2Prefab = "EducatedHooligan";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "StreetThug";
						w.enemyCount = 3;
						break;

					case (8) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "EducatedHooligan";
					w.enemyR1Prefab = "EducatedHooligan";
					w.enemyR2Prefab = "StreetThug";
					w.enemyCount = 3;
					break;

					case (9) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "BabyFace";
						w.enemyR1Prefab = "EducatedHooligan";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (10) :
					w.enemyL1Prefab = "PoliceConstable";
					w.enemyL2Prefab = "PoliceConstable";
					w.enemyR1Prefab = "GadgetInspector";
					w.enemyR2Prefab = "PoliceConstable";
					w.enemyCount = 4;
					w.isBossWave = true;
					break;


					//=========================== UNLOCK MISSION 2 ================================
					case (11) :
						// Reaching wave 11 unlocks GrandChase. The Contains check keeps a replay
						// of this wave from adding the same name to missionsUnlocked twice.
						if (gm.missionsUnlocked.Contains("GrandChase")) {
							print ("ALREADY UNLOCKED GrandChase");
						} else {
							print ("UNLOCKED GRANDCHASE");
							gm.missionsUnlocked.Add ("GrandChase");
						}
						w.enemyL1Prefab = "PoliceConstable";
						w.enemyL2Prefab = "BabyFace";
						w.enemyR1Prefab = "PoliceConstable";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 3;
						break;

					case (12) :
					w.enemyL1Prefab = "RedJohn";
					w.enemyL2Prefab = "PoliceConstable";
					w.enemyR1Prefab = "EducatedHooligan";
					w.enemyR2Prefab = "StreetThug";
					w.enemyCount = 4;
					break;

					case (13) :
						w.enemyL1Prefab = "PoliceConstable";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "RedJohn";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;

					case (14) :
					w.enemyL1Prefab = "RedJohn";
					w.enemyL2Prefab = "PoliceConstable";
					w.enemyR1Prefab = "RedJohn";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 3;
					break;

					case (15) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "RedJohn";
						w.enemyR1Prefab = "TroubleMaker";
						w.enemyR2Prefab = "TroubleMaker";
						w.enemyCount = 3;
						break;

					case (16) :
					w.enemyL1Prefab = "TroubleMaker";
					w.enemyL2Prefab = "WhiteBelt";
					w.enemyR1Prefab = "TroubleMaker";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 3;
					break;

					case (17) :
						w.enemyL1Prefab = "WhiteBelt";
						w.enemyL2Prefab = "WhiteBelt";
						w.enemyR1Prefab = "WhiteBelt";
						w.enemyR2Prefab = "WhiteBelt";
						w.enemyCount = 4;
						break;

					case (18) :
					w.enemyL1Prefab = "WhiteBelt";
					w.enemyL2Prefab = "WhiteBelt";
					w.enemyR1Prefab = "TroubleMaker";
					w.enemyR2Prefab = "BlackBelt";
					w.enemyCount = 4;
					break;

					case (19) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "WhiteBelt";
						w.enemyR1Prefab = "BlackBelt";
						w.enemyR2Prefab = "WhiteBelt";
						w.enemyCount = 3;
						break;
					
					case (20) :
					w.enemyL1Prefab = "BlackBelt";
					w.enemyL2Prefab = "BlackBelt";
					w.enemyR1Prefab = "AntiHero";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 3;
					w.isBossWave = true;
					w.isFinalBossWave = true;
					break;
				} //end switch wave
				break;
			// GrandChase: boss waves again at 10 and 20, with 20 as the final wave.
			case ("GrandChase"):
				switch (wn) {
					case (1) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "GateCrasher";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 1;
						break;
					
					case (2) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "GateCrasher";
					w.enemyR1Prefab = "GateCrasher";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (3) :
						w.enemyL1Prefab = "GateCrasher";
						w.enemyL2Prefab = "Agent0";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "GateCrasher";
						w.enemyCount = 3;
						break;
					
					case (4) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "GateCrasher";
					w.enemyR1Prefab = "Agent0";
					w.enemyR2Prefab = "Agent0";
					w.enemyCount = 3;
					break;

					case (5) :
						w.enemyL1Prefab = "Agent0";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "Agent0";
						w.enemyR2Prefab = "SilentKiller";
						w.enemyCount = 3;
						break;
					
					case (6) :
					w.enemyL1Prefab = "GateCrasher";
					w.enemyL2Prefab = "SilentKiller";
					w.enemyR1Prefab = "SilentKiller";
					w.enemyR2Prefab = "Agent0";
					w.enemyCount = 4;
					break;

					case (7) :
						w.enemyL1Prefab = "SilentKiller";
						w.enemyL2Prefab = "GateCrasher";
						w.enemyR1Prefab = "SilentKiller";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 3;
						break;
					
					case (8) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "SuperAgent";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 1;
					break;

					case (9) :
						w.enemyL1Prefab = "GateCrasher";
						w.enemyL2Prefab = "GateCrasher";
						w.enemyR1Prefab = "GateCrasher";
						w.enemyR2Prefab = "GateCrasher";
						w.enemyCount = 4;
						break;
					
					case (10) :
					w.enemyL1Prefab = "AgentAnatak";
					w.enemyL2Prefab = "ProjectNimrod";
					w.enemyR1Prefab = "SilentKiller";
					w.enemyR2Prefab = "SuperAgent";
					w.enemyCount = 4;
					w.isBossWave = true;
					break;

					case (11) :
						w.enemyL1Prefab = "SuperAgent";
						w.enemyL2Prefab = "SuperAgent";
						w.enemyR1Prefab = "AgentAnatak";
						w.enemyR2Prefab = "AgentAnatak";
						w.enemyCount = 4;
						break;
					
					case (12) :
					w.enemyL1Prefab = "AgentAnatak";
					w.enemyL2Prefab = "AgentHyde";
					w.enemyR1Prefab = "AgentAnatak";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 3;
					break;

					case (13) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "SuperAgent";
						w.enemyR1Prefab = "AgentHyde";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (14) :
					w.enemyL1Prefab = "AgentEratak";
					w.enemyL2Prefab = "AgentAnatak";
					w.enemyR1Prefab = "AgentAnatak";
					w.enemyR2Prefab = "AgentEratak";
					w.enemyCount = 4;
					break;

					case (15) :
						w.enemyL1Prefab = "Agent0";
						w.enemyL2Prefab = "Agent0";
						w.enemyR1Prefab = "Agent0";
						w.enemyR2Prefab = "Agent0";
						w.enemyCount = 4;
						break;
					
					case (16) :
					w.enemyL1Prefab = "SuperAgent";
					w.enemyL2Prefab = "GateCrasher";
					w.enemyR1Prefab = "GateCrasher";
					w.enemyR2Prefab = "AgentHyde";
					w.enemyCount = 4;
					break;

					case (17) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "SuperAgent";
						w.enemyR1Prefab = "AgentHyde";
						w.enemyR2Prefab = "HeadHunter";
						w.enemyCount = 3;
						break;
					
					case (18) :
					w.enemyL1Prefab = "Hitman";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "Empty";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 1;
					break;

					case (19) :
						w.enemyL1Prefab = "AgentAnatak";
						w.enemyL2Prefab = "HeadHunter";
						w.enemyR1Prefab = "AgentEratak";
						w.enemyR2Prefab = "Hitman";
						w.enemyCount = 4;
						break;
					
					case (20) :
					w.enemyL1Prefab = "Hitman";
					w.enemyL2Prefab = "HeadHunter";
					w.enemyR1Prefab = "TR-8R";
					w.enemyR2Prefab = "HeadHunter";
					w.enemyCount = 4;
					w.isBossWave = true;
					w.isFinalBossWave = true;
					break;

				} //end switch wave
				break;
				
				
			// StreetRiot: waves 1 to 9 fill only the left slots, and waves 10 and 20 are the boss
			// waves, 20 being final.
			case ("StreetRiot"):
				switch (wn) {
					case (1) :
						w.enemyL1Prefab = "YoungRioter";
						w.enemyL2Prefab = "FootballHooligan";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (2) :
					w.enemyL1Prefab = "YoungRioter";
					w.enemyL2Prefab = "YoungRioter";
					w.enemyR1Prefab = "Empty";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (3) :
						w.enemyL1Prefab = "FootballHooligan";
						w.enemyL2Prefab = "FootballHooligan";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (4) :
					w.enemyL1Prefab = "FootballHooligan";
					w.enemyL2Prefab = "UncleJarvis";
					w.enemyR1Prefab = "Empty";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (5) :
						w.enemyL1Prefab = "YoungRioter";
						w.enemyL2Prefab = "FootballHooligan";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (6) :
					w.enemyL1Prefab = "UncleJarvis";
					w.enemyL2Prefab = "MaskedHooligan";
					w.enemyR1Prefab = "Empty";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (7) :
						w.enemyL1Prefab = "MaskedHooligan";
						w.enemyL2Prefab = "MaskedHooligan";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 2;
						break;
					
					case (8) :
					w.enemyL1Prefab = "UncleJarvis";
					w.enemyL2Prefab = "AngryFeminist";
					w.enemyR1Prefab = "Empty";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (9) :
						w.enemyL1Prefab = "Empty";
						w.enemyL2Prefab = "InternetTroll";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "Empty";
						w.enemyCount = 1;
						break;
					
					case (10) :
					w.enemyL1Prefab = "AngryFeminist";
					w.enemyL2Prefab = "Empty";
					w.enemyR1Prefab = "EliteOfficer";
					w.enemyR2Prefab = "RiotPolice";
					w.enemyCount = 3;
					w.isBossWave = true;
					break;

					case (11) :
						w.enemyL1Prefab = "FootballHooligan";
						w.enemyL2Prefab = "AngryFeminist";
						w.enemyR1Prefab = "RiotPolice";
						w.enemyR2Prefab = "RiotPolice";
						w.enemyCount = 4;
						break;
					
					case (12) :
					w.enemyL1Prefab = "MaskedHooligan";
					w.enemyL2Prefab = "MaskedHooligan";
					w.enemyR1Prefab = "RiotPolice";
					w.enemyR2Prefab = "RiotPolice";
					w.enemyCount = 4;
					break;

					case (13) :
						w.enemyL1Prefab = "AngryFeminist";
						w.enemyL2Prefab = "AngryFeminist";
						w.enemyR1Prefab = "RiotPolice";
						w.enemyR2Prefab = "RiotPolice";
						w.enemyCount = 4;
						break;
					
					case (14) :
					w.enemyL1Prefab = "Empty";
					w.enemyL2Prefab = "AngryFeminist";
					w.enemyR1Prefab = "RiotPolice";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 2;
					break;

					case (15) :
						w.enemyL1Prefab = "MaskedHooligan";
						w.enemyL2Prefab = "YoungRioter";
						w.enemyR1Prefab = "Empty";
						w.enemyR2Prefab = "RiotPolice";
						w.enemyCount = 3;
						break;
					
					case (16) :
					w.enemyL1Prefab = "UncleJarvis";
					w.enemyL2Prefab = "UncleJarvis";
					w.enemyR1Prefab = "SniperOfficer";
					w.enemyR2Prefab = "Empty";
					w.enemyCount = 3;
					break;

					case (17) :
						w.enemyL1Prefab = "InternetTroll";
						w.enemyL2Prefab = "Empty";
						w.enemyR1Prefab = "RiotPolice";
						w.enemyR2Prefab = "SniperOfficer";
						w.enemyCount = 3;
						break;
					
					case (18) :
					w.enemyL1Prefab = "FootballHooligan";
					w.enemyL2Prefab = "MaskedHooligan";
					w.enemyR1Prefab = "RiotPolice";
					w.enemyR2Prefab = "AllegedlyGator";
					w.enemyCount = 4;
					break;

					case (19) :
						w.enemyL1Prefab = "InternetTroll";
						w.enemyL2Prefab = "AngryFeminist";
						w.enemyR1Prefab = "SniperOfficer";
						w.enemyR2Prefab = "SniperOfficer";
						w.enemyCount = 4;
						break;
					
					case (20) :
					w.enemyL1Prefab = "InternetTroll";
					w.enemyL2Prefab = "InternetTroll";
					w.enemyR1Prefab = "Mystery";
					w.enemyR2Prefab = "AllegedlyGator";
					w.enemyCount = 4;
					w.isBossWave = true;
					w.isFinalBossWave = true;
					break;

				} //end switch wave
				break;
			// An unmatched mission name falls through here with the new Wave's slots unset.
			default:
				break;
		}; //end switch map
		
		//update text
		if (w.isBossWave) {
			txtWaveName.text = string.Empty;
			txtWaveNumber.text = string.Empty;
			txtWaveBoss.text = string.Empty;

			StartCoroutine (bossBattle ());
		} else {
			txtWaveName.text = "WAVE";
			txtWaveNumber.text = wn.ToString ();
			txtWaveBoss.text = string.Empty;

			// delayedPlaySound is an AudioManager coroutine, but it is started on this component,
			// so it runs under this object's coroutine scheduler.
			StartCoroutine (am.delayedPlaySound (0.3f, "NewWave"));
			animWaveText.SetTrigger ("isNewWave");

			startEnemies ();
		}
	}

	/// <summary>
	/// Each call counts one enemy gone, and the wave ends only when the count equals zero exactly.
	/// For example, FightClub wave 3 starts at 2; the second call brings it to 0, the wave number
	/// and gm.currentWave become 4, and wave 4 loads. After final wave 20 they become 21 and the
	/// loot coroutine starts instead of a new wave.
	/// </summary>
	public void enemyDestroyed() {	
		w.enemyCount--;
		if (w.enemyCount == 0) {
			w.waveNumber++;	

			gm.currentWave = w.waveNumber;
			
			 if (w.isFinalBossWave) {
				// Waits 6 seconds before delayedLoot records the result and changes scene.
				StartCoroutine(delayedLoot(6));
			} else {
				//Update wave text
				txtWaveNumber.text = w.waveNumber.ToString();

				//Call next wave
				loadWave (w.waveNumber, gm.currentMission);
			}
		}
	}
	
	/// <summary>
	/// Each slot not named "Empty" loads "Prefabs/Enemies/" plus its prefab name from Resources,
	/// renames the instance after its slot, and calls EnemyWalkOn.initialize. The call passes the
	/// slot's spawn point and waypoint, true for right slots and false for left, the slot label,
	/// and 1 for slots ending in 1 or -1 for those ending in 2. The prefab must exist and carry
	/// EnemyWalkOn, or GetComponent is called on null.
	/// </summary>
	private void startEnemies() {
	
		if (w.enemyL1Prefab != "Empty") {
			enemyL1 = Instantiate (Resources.Load("Prefabs/Enemies/" + w.enemyL1Prefab)) as GameObject;
			enemyL1.name = "enemyL1";
			// Left slots pass false and right slots pass true, so L1 and R1 differ only in side
			// and point objects.
			enemyL1.GetComponent<EnemyWalkOn>().initialize(epL1, wpL1, false, "L1", 1);
		}
		if (w.enemyL2Prefab != "Empty") {
			enemyL2 = Instantiate (Resources.Load("Prefabs/Enemies/" + w.enemyL2Prefab)) as GameObject;
			enemyL2.name = "enemyL2";
			// L2 and R2 pass -1 where L1 and R1 pass 1.
			enemyL2.GetComponent<EnemyWalkOn>().initialize(epL2, wpL2, false, "L2", -1);
		}
		
		if (w.enemyR1Prefab != "Empty") {
			enemyR1 = Instantiate (Resources.Load("Prefabs/Enemies/" + w.enemyR1Prefab)) as GameObject;
			enemyR1.name = "enemyR1";
			enemyR1.GetComponent<EnemyWalkOn>().initialize(epR1, wpR1, true, "R1", 1);
		}
		if (w.enemyR2Prefab != "Empty") {
			enemyR2 = Instantiate (Resources.Load("Prefabs/Enemies/" + w.enemyR2Prefab)) as GameObject;
			enemyR2.name = "enemyR2";
			enemyR2.GetComponent<EnemyWalkOn>().initialize(epR2, wpR2, true, "R2", -1);
		}
	}
	
	//Boss text and music
	private IEnumerator bossBattle() {
		//let players get ready
		yield return new WaitForSeconds (1);

		// Timeline from the coroutine's start: at 1 second the siren plays and the warning canvas
		// appears, at 6 seconds the enemies spawn, and at 11 seconds the canvas is destroyed.
		am.playSound ("BossSiren");

		//Warning text
		GameObject bossWarningCanvas = Instantiate (Resources.Load ("Prefabs/BossWarningCanvas")) as GameObject;
		
		// Enemies spawn only after this wait, so enemyDestroyed cannot be reached for a boss wave
		// during the first 6 seconds.
		yield return new WaitForSeconds (5);
		//Start enemies
		startEnemies ();
		
		// The warning stays up 5 seconds after the spawn, and the canvas is removed through the
		// local reference kept above.
		yield return new WaitForSeconds (5);
		//Remove warning
		Destroy(bossWarningCanvas);
	}
	
	/// <summary>
	/// Completed mission.
	/// Pass record to the Reward scene
	/// </summary>
	private IEnumerator delayedLoot(float delay) {
		// Called with 6 from enemyDestroyed once the final boss wave is cleared. By then
		// gm.currentWave has already been moved past the last wave, so subtracting 1 stores the
		// last wave cleared: 21 becomes 20.
		yield return new WaitForSeconds (delay);

		//Record
		gm.highestWave = gm.currentWave - 1;
		// Marks the finish as a win before the Reward scene reads the record.
		gm.isDefeat = false;
		Application.LoadLevel ("Reward");
	}

	
	
	
}
