/*
 * Drives the player's Spine skeleton: it picks animation names from the player's stance, sets the
 * weapon attachments and reacts to events that the animations fire. Other scripts call
 * setAnimation. OnEvent, subscribed in Start, plays attack sounds on "OnShoot" and goes back to
 * the stance's idle loop on "OnComplete". setAnimation stores the chosen attack in attackIndex,
 * which soundEffect later reads to pick the matching sound. isAttacking blocks new attacks until
 * the completing event clears it.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class PlayerAnimationController : MonoBehaviour {
	public string nextAnimation;
	private Player p;
	private string sampleText = "empty";
	private string tempStr, tempStr2;
	private int attackIndex;
	private bool isCool = true;
	private	int numAnimations;

	[SpineAnimation("", "skeletonAnimation")]
	private string runName = "run";
	private string hitName = "hit", enteringName = "entering";
	
	private SpriteAttacher[] sa;

	public GameObject playerBase;
	private Spine.Slot weapon, weapon2;
	private bool isReturnToIdle;
	public Transform graphicsRoot;
	public SkeletonAnimation skeletonAnimation;
	private bool isAttacking;
	private int punchNum, punchNum2, punchNum3;
	private GameManager gm;

	private AudioManager am;

	void Start () {
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		p = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();

		sa = GameObject.FindGameObjectWithTag ("PlayerBase").GetComponents<SpriteAttacher> ();
		// From here on, the skeleton's animation events arrive through OnEvent.
		skeletonAnimation.state.Event += OnEvent;
	}

	public void isLoop(bool b)
	{
		skeletonAnimation.loop = b;
	}

	void OnEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {

		if (e.Data.name == "OnShoot") {

			soundEffect("attack",false);

		}

		if (e.Data.name == "OnComplete") {
			isReturnToIdle = false;
			isAttacking = false;

			// Death ends the run: the highest wave is recorded, the reward scene loads and hp is
			// restored for the next battle.
			if(skeletonAnimation.AnimationName.Contains("death"))
			{
				isReturnToIdle = true;
				gm.highestWave = gm.currentWave;
				Application.LoadLevel("Reward");
				p.hp = p.currentHPMax;

			}

			// Entering, attack, punch and turn animations play once, so after them the skeleton
			// falls back to the looping idle of the current stance, such as "pistol_idle".
			if(skeletonAnimation.AnimationName == "entering")
				isReturnToIdle = true;

			if (skeletonAnimation.AnimationName.Contains ("attack"))
			    isReturnToIdle = true;

			if(skeletonAnimation.AnimationName.Contains("punch"))
				isReturnToIdle = true;

			if (skeletonAnimation.AnimationName.Contains ("turn"))
				isReturnToIdle = true;

			if (isReturnToIdle) {	
			
				skeletonAnimation.loop = true;
				setAnimation (p.defaultStance + "_idle");
			}
		}
	}

	public void setAnimation(string anim)
	{

		if (anim == "entering") {
			p.setFacingRight();
			skeletonAnimation.loop = false;
		}

		// Turn and death depend on the stance and don't loop, so "turn" under the fists stance
		// plays "fists_turn".
		if (anim == "turn") {
			skeletonAnimation.loop = false;
			tempStr = p.defaultStance + "_" + anim;
			anim = tempStr;
		}

		if (anim == "death") {
			skeletonAnimation.loop = false;
			tempStr = p.defaultStance + "_" + anim;
			anim = tempStr;
		}


		// An attack request while isAttacking is true does nothing.
		if (anim == "attack" & !isAttacking) {


			if (p.defaultStance == "fists") {
				tempStr = "punch";
				numAnimations = 4;
			}

			if (p.defaultStance == "pistol") {
				tempStr = "attack";
				numAnimations = 2;
			}

			if (p.defaultStance == "swords") {
				tempStr = "attack";
				numAnimations = 3;
			}

			if (p.defaultStance == "greatsword") {
				tempStr = "attack";
				numAnimations = 3;
			}

			if (p.defaultStance == "shotgun") {
				tempStr = "attack";
				numAnimations = 2;
			}

			
			// Random.Range on ints excludes the upper bound, so this gives 1 to numAnimations.
			// Fists produce "fists_punch1" to "fists_punch4", and the pistol gives
			// "pistol_attack1" or "pistol_attack2".
			attackIndex = Random.Range (1, numAnimations+1);
		
			anim = p.defaultStance + "_" + tempStr + attackIndex;
			isAttacking = true;
		
			skeletonAnimation.AnimationName = anim;
		} else if (anim != "attack") {
			skeletonAnimation.AnimationName = anim;
		}
	}

	private void soundEffect(string _anim, bool _isAttacking)
	{
		// Sounds are silenced in the Resources scene by switching to a name that no branch
		// matches.
		if(Application.loadedLevelName == "Resources")
			_anim = "NONE";


		if (_anim == "attack" & !_isAttacking) {
			
			if (p.defaultStance == "fists") {
				// Uses the index chosen in setAnimation. Random.Range(1,4) gives 1 to 3, so the
				// sounds range from "Punch1" to "Punch3".
				switch(attackIndex)
				{
				case 1:
					punchNum = Random.Range(1,4);
					am.playSound("Punch"+punchNum);
					break;
				case 2:
					 
					punchNum = Random.Range(1,4);
					punchNum2 = Random.Range(1,4);
					am.playSound("Punch"+punchNum);
					break;
				case 3: 
					am.playSound("Kick");
					break;
				case 4:
					
					punchNum = Random.Range(1,4);
					punchNum2 = Random.Range(1,4);
					punchNum3 = Random.Range(1,4);
					am.playSound("Punch"+punchNum);
					am.playSound("Punch"+punchNum2);
					break;
				case 5:
					
					punchNum = Random.Range(1,4);
					am.playSound("Punch"+punchNum);
					break;
				
				}
			}

			if (p.defaultStance == "swords") {
					
					punchNum = Random.Range(1,4);
					am.playSound("Sword"+punchNum);
			}

			if (p.defaultStance == "greatsword") {
				
				punchNum = Random.Range(1,4);
				am.playSound("Sword"+punchNum);
			}
			
			if (p.defaultStance == "pistol") {
				
				// Reads the equipped weapon's ID, so the pistol stance expects weaponSlot to be
				// set. ID 8 gets its own sound.
				if(p.weaponSlot.ID == 8)
				{
					p.gunshot();
					am.playSound("AlienGun");
				}
				else
				{
					p.gunshot();
					am.playSound("Gun");
				}
			}
			if (p.defaultStance == "shotgun") {
				print("Shotgun");
				p.gunshot();
				am.playSound("Shotgun");
			}
		}

		
	}

	public void emptyHands()
	{
		p.defaultStance = "fists";
		setAnimation (p.defaultStance + "_idle");

		// Under the fists stance, both weapon slots show the empty attachment.
		skeletonAnimation.skeleton.SetAttachment ("Weapon1", "Weapon/Empty");
		skeletonAnimation.skeleton.SetAttachment ("Weapon2", "Weapon/Empty");
	}

	public void setWeapon(string weapon1, string weapon2, string type)
	{

		weapon1 = "Weapon/" + weapon1;
		weapon2 = "Weapon/" + weapon2;

		print ("setWeapon:" + weapon1 + " setWeapon2:" + weapon2);

		// Each type shows the attachments its stance uses: the pistol only Weapon2, the greatsword
		// and shotgun only Weapon1, and swords both. An unlisted type leaves the attachments as
		// they were, and the stance itself is not changed here.
		switch(type)
		{
		case "fists": 
			skeletonAnimation.skeleton.SetAttachment ("Weapon1", "Weapon/Empty");
			skeletonAnimation.skeleton.SetAttachment ("Weapon2", "Weapon/Empty");
			break;
		case "pistol":
			skeletonAnimation.skeleton.SetAttachment ("Weapon1", "Weapon/Empty");
			skeletonAnimation.skeleton.SetAttachment ("Weapon2", weapon2);
			break;
		case "greatsword":
			skeletonAnimation.skeleton.SetAttachment ("Weapon1", weapon1);
			skeletonAnimation.skeleton.SetAttachment ("Weapon2", "Weapon/Empty");
			break;
		case "shotgun":
			skeletonAnimation.skeleton.SetAttachment ("Weapon1", weapon1);
			skeletonAnimation.skeleton.SetAttachment ("Weapon2", "Weapon/Empty");
			break;
		
		case "swords":
			skeletonAnimation.skeleton.SetAttachment ("Weapon1", weapon1);
			skeletonAnimation.skeleton.SetAttachment ("Weapon2", weapon2);
			break;

		}
	}

	
	IEnumerator delayedIdle(float delay)
	{
		yield return new WaitForSeconds(delay);
		skeletonAnimation.AnimationName = p.defaultStance + "_idle";

		isCool = false;
	}

	IEnumerator delayedCoolDown(float delay)
	{
		yield return new WaitForSeconds(delay);

		
		isCool = true;
	}
}
