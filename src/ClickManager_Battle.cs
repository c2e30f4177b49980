/*
 * Handles pointer input in the Battle scene with a raycast from the mouse each frame. Hovering
 * over an active soul drop collects it, crediting the Player and GameManager's session total. A
 * left click on an enemy first turns the player toward it; only a click while already facing that
 * side attacks. The attack computes damage from the Player's attack and critical values against
 * the Enemy's defense, applies it through Enemy.clicked and shows floating text through GameHud.
 */
using UnityEngine;

/*
 * ClickManager_Battle is a class that manages all input during battle
 * */
public class ClickManager_Battle : MonoBehaviour {

	private GameManager gm;
	private int enemySide;
	private bool isHit = false;
	private bool isCritHit = false;
	private AnimationController ac;
	private PlayerAnimationController pac;
	private GameObject clickParticle;
	private GameObject FloatingText;
	private Enemy e;
	private Player p;
	private float damage;
	private float criticalChance;
	private float rand;
	private string damageText = string.Empty;
	private Vector3 textPos;

    //
    //A class for handling input in the game.  Mouse and Keyboard
    //

	private AudioManager am;

	// Use this for initialization
	void Start () {
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager> ();
		p = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		pac = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerAnimationController> ();
	}
	
	// Update is called once per frame
	void Update () {
        //Left Mouse click event
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit)){
		if (hit.collider.gameObject.tag == "SoulDrop") {
			SoulDrop sp = hit.collider.gameObject.GetComponent<SoulDrop> ();
			if (sp.isActive) {
				//pick this up!
				p.incSouls (sp.qty);
				gm.soulsEarnedInSession += sp.qty;
				am.playSound ("SoulPickup");
				DestroyObject (hit.collider.gameObject);
			}
		}

		if (Input.GetMouseButtonDown (0)) {
				if(hit.collider.gameObject.tag == "Enemy")
				{
				// An enemy to the right of the player is side 1, otherwise side 0; facing compares
				// this with Player.facing.
				if(hit.collider.gameObject.transform.position.x> p.transform.position.x){
					enemySide = 1;
				}else{
					enemySide=0;
				}
				if(facing(enemySide)){
				clickParticle = Instantiate(Resources.Load("Prefabs/HitEffect")) as GameObject;
					clickParticle.transform.position = hit.point ;
					ac = hit.collider.gameObject.GetComponent<AnimationController>();
					pac.setAnimation ("attack");
					//animate enemy attack/hit player animate base
					e = hit.collider.gameObject.GetComponent<Enemy>();
					//calc damage for hit
					damage = p.currentAttack - e.defense;
					// Damage is attack minus defense with a floor of 1: attack 12 against defense
					// 5 deals 7, and attack 3 against defense 5 deals 1.
					if (damage <= 0) {
						damage = 1;
					}
					//critical calc
					isCritHit = false;
					// The int overload gives 0 to 99, so currentCritical 10 crits on 11 of 100
					// clicks; a crit doubles damage, turning 7 into 14.
					rand = UnityEngine.Random.Range(0,100);
					if(rand <= p.currentCritical ){
						damage = damage * 2;
						isCritHit = true;
					}
					
					// On the killing blow, the enemy's BoxCollider is disabled before the death
					// animation so later raycasts and clicks no longer hit it.
					if((e.health - damage) > 0){
					e.clicked(damage);
					ac.setAnimation(AnimationController.Animations.hit);
					}else{
						hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
						e.clicked(damage);
						ac.setAnimation(AnimationController.Animations.death);
					}
					//Floating text code
					textPos = hit.collider.gameObject.transform.position;
					damageText = "-" + damage;

					if(isCritHit){
						// Range(1,4) gives 1, 2 or 3, so crits show in green, yellow or blue at
						// random, while normal hits are white.
						int textColor = UnityEngine.Random.Range (1,4);
						switch(textColor){
						case 1: GameHud.Instance.TextOnSpot("TextOnSpot_Green",damageText,5f,textPos,isCritHit);
							break;
						case 2: GameHud.Instance.TextOnSpot("TextOnSpot_Yellow",damageText,5f,textPos,isCritHit);
							break;
						case 3:	GameHud.Instance.TextOnSpot("TextOnSpot_Blue",damageText,5f,textPos,isCritHit);
							break;
						}
					}else{
						GameHud.Instance.TextOnSpot("TextOnSpot_White",damageText,5f,textPos,isCritHit);
					}
				}
				}
		}
		}
	}

	/// <summary>
	/// Turns the player toward side i and returns false if it was facing the other way, so the
	/// click that turns the player deals no damage.
	/// </summary>
	public bool facing(int i){
		if (p.facing != i) {
			p.setFacing(i);
			return false;
		}
		return true;
	}
}
