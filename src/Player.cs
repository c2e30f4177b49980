/*
 * Holds the player's stats, equipment slots and progress, and keeps the HUD bars and texts in step
 * with them every frame. calculateStats rebuilds the stats from base values, the GameManager's
 * battle and resource upgrades, and the four equipped items, and every rebuild also refills hp.
 * Other scripts report damage, XP and soul gains through damage, incXP and incSouls. On death,
 * damage sets the GameManager's defeat flag and starts the death animation. Start must run before
 * these calls, since it caches the GameManager, AudioManager and animation controller they use.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class Player : MonoBehaviour {

	/// <summary>
	/// Set by damage when hp first drops under a tenth of the maximum, and destroyed by fullHealth.
	/// </summary>
	private GameObject nearDeathCanvas;
	private bool isNearDeath;

	public GameObject SoulIcon;
	public GameObject WaveDisplay;
	public Text SoulsText;

	public Animator heartsHitAnim;

	/// <summary>
	/// The five particle systems are stopped in Start and are all played together by gunshot.
	/// </summary>
	public ParticleSystem gp1;
	public ParticleSystem gp2;
	public ParticleSystem gp3;
	public ParticleSystem gp4;
	public ParticleSystem gp5;

	public GameObject hpBar;
	public GameObject xpBar;
	public GameObject playerLevel;
	public GameObject waveText;

	private GameManager gm;
	private int displayedSouls;
	public Vector3 playerPosition;
	public Vector3 playerHiddenPosition;
	public string defaultStance;

	public float souls;
	public float xp;

	private Canvas playerCanvas;
	/// <summary>
	/// setFacing rotates the model half a turn whenever this value changes, and setFacingRight
	/// treats 0 as the side opposite 1.
	/// </summary>
	public int facing = 1;

	public Item weaponSlot, armorSlot, necklaceSlot, potionSlot;
	public bool hasWeapon, hasArmor, hasNecklace, hasPotion;

	public float xpLevel, levelCap, 
	baseXPRate, baseSoulsRate, baseAttack, baseCritical, baseDefense, baseHPMax, magnetPower, soulsMax;
	public int chestLevel;
	public int selectedLevel;

	public float currentXPRate, currentSoulsRate, currentAttack, currentCritical, currentDefense, currentHPMax, hp;
	public Text levelText, HPText, soulsText;

	public int slotsAvailable;
	private float HPMax;
	public float XPMax;

	public GameObject Hp;
	public Image lifebarImage, xpbarImage;
	private float lifePerc, xpPerc;
	private GameObject FloatingText;
	private Vector3 textPos;

	public Inventory inventory;
	private PlayerAnimationController pac;
	private AudioManager am;

	void Start()
	{
	
		gp1.Stop();
		gp2.Stop();
		gp3.Stop();
		gp4.Stop();
		gp5.Stop();

		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

		gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();


		pac = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAnimationController>();
		if (defaultStance == string.Empty)
		{
			defaultStance = "fists";
		}


		// Keeps the object across scene loads, so scripts in later scenes can still find it by the
		// Player tag.
		DontDestroyOnLoad (this);

		playerCanvas = GameObject.FindGameObjectWithTag ("PlayerCanvas").GetComponent<Canvas> ();
	
		// Needs gm from above, because it reads the GameManager's upgrade lists. It also sets hp
		// to currentHPMax through fullHealth, so the next line after the inventory lookup copies
		// that maximum.
		calculateStats ();

		inventory = GameObject.FindGameObjectWithTag ("Inventory").GetComponent<Inventory>();
		HPMax = hp;
	}

	void Update()
	{

		playerStats ();

	}

	/// <summary>
	/// Runs each frame. The life bar fill is hp over currentHPMax, so 45 of 60 fills it to 0.75.
	/// </summary>
	private void playerStats()
	{
		HPText.text = hp.ToString () + "/" + currentHPMax.ToString ();
		lifePerc = hp / currentHPMax;
		lifebarImage.fillAmount = lifePerc;

		xpPerc = xp / XPMax;
		xpbarImage.fillAmount = xpPerc;

		// Souls are stored as a float, and the truncated whole number is what is shown.
		displayedSouls = (int)souls;
		soulsText.text = displayedSouls.numFormat();

		levelText.text = xpLevel.ToString ();
	}

	public void incSouls(int s)
	{
		print ("SoulsRate:" + currentSoulsRate);
		// The gain is scaled by currentSoulsRate and capped at soulsMax. With a rate of 1.5, a
		// drop of 10 adds 15.
		souls += s * currentSoulsRate;
		if (souls >= soulsMax)
			souls = soulsMax;
	}

	public void gunshot()
	{	
		gp1.Play();
		gp2.Play();
		gp3.Play();
		gp4.Play();
		gp5.Play();
	}

	public void incXP(float inc)
	{
		// The session total gets the raw amount, before any level-up check.
		gm.xpEarnedInSession += inc;

		xp += inc;
		// The level comes when xp reaches XPMax, the experience needed for the next level.
		if (xp >= XPMax && xpLevel < levelCap) {
			print ("Entered Method with xpLevel:" + xpLevel + " Cap is:" + levelCap);
			am.playSound("LevelUp");

			Instantiate (Resources.Load ("Prefabs/LevelUpCanvas"));

			// Each level adds 10 to the base maximum HP. calculateStats then rebuilds every stat
			// and refills hp, and the line after repeats that refill.
			baseHPMax += 10;
			calculateStats();

			hp = currentHPMax;
			xpLevel++;
			levelText.text = xpLevel.ToString ();

			// Reads the requirement for the new level. Because the level can reach levelCap,
			// expLevels needs an entry at every index up to levelCap.
			XPMax = gm.expLevels[(int)xpLevel].requiredExp;
			print ("XP Max has been set to:" + gm.expLevels[(int)xpLevel].requiredExp);
			// Any excess over XPMax is dropped, so a call raises the level at most once. At 90 of
			// 100, a gain of 25 reaches 115, levels up once and leaves xp at 0.
			xp = 0;
		}
	}

	public void fullHealth()
	{
		hp = currentHPMax;
		if (isNearDeath) {
			Destroy(nearDeathCanvas);
			isNearDeath = false;
		}
	}

	/// <summary>
	/// Starts from the base values each time, so repeated calls don't stack bonuses. Battle
	/// upgrades and equipped items add to the stats, while resource upgrades set values outright by
	/// name.
	/// </summary>
	public void calculateStats()
	{
		currentAttack = baseAttack;
		currentDefense = baseDefense;
		currentCritical = baseCritical;
		currentSoulsRate = baseSoulsRate;
		currentXPRate = baseXPRate;
		currentHPMax = baseHPMax;
		currentSoulsRate = baseSoulsRate;


		foreach (BattleUpgrade bupg in gm.battleUpgrades)
		{
	
			currentAttack += bupg.buffAttack;
			currentDefense += bupg.buffDefense;
			currentCritical += bupg.buffCritical;
			currentHPMax += bupg.buffHPMax;
			currentSoulsRate += bupg.buffSoulsRate;
			currentXPRate += bupg.buffXPRate;
		}

		foreach (ResourceUpgrade rupg in gm.resourceUpgrades)
		{

			if(rupg.name == "soulful")
			{
				// Replaces, rather than adds to, the souls rate built from the base value and
				// battle upgrades. Item bonuses added below still stack on top of it.
				currentSoulsRate = rupg.buffGeneral;
			}
			if(rupg.name == "backpack")
			{
				slotsAvailable = (int)rupg.buffGeneral;
			}
			if(rupg.name == "treasure chest")
			{
				chestLevel = (int)rupg.buffGeneral;
			}
			if(rupg.name == "law of attraction")
			{
				magnetPower = rupg.buffGeneral;
			}
			if(rupg.name == "limitless")
			{
				soulsMax = rupg.buffGeneral;
			}
		}


		if (weaponSlot != null) {
			currentAttack += weaponSlot.buffAttack;
			currentDefense += weaponSlot.buffDefense;
			currentCritical += weaponSlot.buffCritical;
			currentSoulsRate += weaponSlot.buffSoulsRate;
			currentXPRate += weaponSlot.buffXPRate;
			currentHPMax += weaponSlot.buffHPMax;
		}
		if (armorSlot != null) {
			currentAttack += armorSlot.buffAttack;
			currentDefense += armorSlot.buffDefense;
			currentCritical += armorSlot.buffCritical;
			currentSoulsRate += armorSlot.buffSoulsRate;
			currentXPRate += armorSlot.buffXPRate;
			currentHPMax += armorSlot.buffHPMax;
		}
		if (necklaceSlot != null) {
			currentAttack += necklaceSlot.buffAttack;
			currentDefense += necklaceSlot.buffDefense;
			currentCritical += necklaceSlot.buffCritical;
			currentSoulsRate += necklaceSlot.buffSoulsRate;
			currentXPRate += necklaceSlot.buffXPRate;
			currentHPMax += necklaceSlot.buffHPMax;
		}
		if (potionSlot != null) {
			currentAttack += potionSlot.buffAttack;
			currentDefense += potionSlot.buffDefense;
			currentCritical += potionSlot.buffCritical;
			currentSoulsRate += potionSlot.buffSoulsRate;
			currentXPRate += potionSlot.buffXPRate;
			currentHPMax += potionSlot.buffHPMax;
		}

		// Every recalculation, including those after equipping or unequipping, refills hp and
		// clears the near-death overlay.
		fullHealth();

	}
	
	public void damage (float dmg, bool isCrit, float offsetY)
	{
		print ("DAMAGE IN PLAYER SCRIPT:" + dmg);
		// Defense is subtracted before the crit doubling: 20 damage against 5 defense is 15, or 30
		// on a crit. Damage at or under the defense becomes 0 and plays no hit animation.
		dmg -= currentDefense;
		if (isCrit)
			dmg *= 2;

		if (dmg <= 0) {
			dmg = 0;
		} else {	
		heartsHitAnim.SetTrigger("isHit");
			}
		// Fires only when this hit crosses the 10% line from above. With a maximum of 100,
		// dropping from 15 to 7 shows the overlay, but dropping from 8 to 3 does not.
		if (hp > (currentHPMax * 0.1f) & (hp - dmg) < (currentHPMax * 0.1f)) {
			isNearDeath = true;
			nearDeathCanvas = Instantiate (Resources.Load ("Prefabs/NearDeathCanvas")) as GameObject;
		}
		
		hp -= dmg;

		// At zero the GameManager is flagged and the death animation runs, and the animation
		// controller loads the reward scene when that animation completes. Otherwise a floating
		// damage number appears offsetY below the player, in red on a crit.
		if (hp <= 0) {
			hp = 0;
			gm.isDefeat = true;
			pac.setAnimation ("death");

		} else {

			textPos = new Vector3 (transform.position.x,transform.position.y - offsetY, transform.position.z);
			if(isCrit)
				GameHud.Instance.TextOnSpot ("TextOnSpot_Red", "-"+dmg, 5f, textPos, isCrit);
			else
				GameHud.Instance.TextOnSpot ("TextOnSpot", "-"+dmg, 5f, textPos, isCrit);

		}
	}

	public void setFacing(int i)
	{
		bool isFlip = false;
		if (facing != i)
			isFlip = true;
		print ("setFacing:" + facing);
		print ("isFLip:" + isFlip);
		

		// Flips only when the value changes, playing the turn animation and rotating half a turn
		// about the up axis.
		if (isFlip) {
			pac.setAnimation("turn");
		
			facing = i;

			transform.Rotate(Vector3.up * 180);
			
		}
	}

	public void setFacingRight()
	{
		print ("SET FACING RIGHT. Current Facing:" + facing);
		// Flips only from 0; a player already facing 1 is left alone.
		if (facing == 0) {
			facing = 1;
			transform.Rotate(Vector3.up * 180);
		}
	}

	public void togglePlayerVisible(bool b)
	{
		if (b) {
			// Visibility works by moving between two set positions, not by disabling the object.
			transform.position = playerPosition;
		} else {
			transform.position = playerHiddenPosition;
		}
	}

	public void togglePlayerCanvasVisible(bool b)
	{
		if (b) {
			playerCanvas.enabled = true;
			

		} else {
			playerCanvas.enabled = false;

		}
	}

	public void togglePlayerLifebar(bool b)
	{
		xpBar.SetActive (b);
		hpBar.SetActive (b);
		playerLevel.SetActive (b);
		
		waveText.SetActive (b);
	}
}
