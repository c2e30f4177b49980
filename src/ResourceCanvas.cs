/*
 * Runs the resource screen's inventory and equipment panels. It shows the player's soul count and
 * attack, defense and critical stats, and returns items to the inventory when they are unequipped.
 * Start caches tagged UI objects and the persistent Player, recalculates the player's stats and
 * copies which slots are filled into its own ID and equipped fields. Every unequip recalculates
 * stats, which also refills the player's hp, and rewrites the stat texts. The ResourceUpgrade
 * class at the end holds one upgrade entry, which Player.calculateStats reads by name.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;

public class ResourceCanvas : MonoBehaviour {

	public bool isSettings;

	private int displayedSouls;
	private InventoryMenu im;
	private Text soulsText;
	public GameObject inventoryMenu;
	public Vector3 inventoryMenuPosition;
	public GameObject equipmentMenu;
	public Vector3 equipmentMenuPosition;
	public GameObject weaponIcon,armorIcon,necklaceIcon,potionIcon;

	public int 	weaponID, 
				armorID, 
				necklaceID, 
				potionID;

	public bool weaponEquipped, 
				armorEquipped, 
				necklaceEquipped, 
				potionEquipped;

	private Text attackText,defenseText,criticalText;
	private Inventory inv;
	private ResourceCanvas rc;
	private Player player;
	private AudioManager am;



	void Start ()
	{
		am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		soulsText = GameObject.FindGameObjectWithTag ("SoulsTextResources").GetComponent<Text> ();
		// Saved so that showInventoryEquip can put both menus back after hideInventoryEquip moves
		// them away.
		inventoryMenuPosition = inventoryMenu.transform.position;
		equipmentMenuPosition = equipmentMenu.transform.position;

		attackText = GameObject.FindGameObjectWithTag("AttackText").GetComponent<Text>();
		defenseText = GameObject.FindGameObjectWithTag("DefenseText").GetComponent<Text>();
		criticalText = GameObject.FindGameObjectWithTag("CriticalText").GetComponent<Text>();

		rc = GameObject.FindGameObjectWithTag("ResourceCanvas").GetComponent<ResourceCanvas>();
		inv = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();

		weaponIcon = GameObject.FindGameObjectWithTag ("WeaponIcon");
		armorIcon = GameObject.FindGameObjectWithTag ("ArmorIcon");
		necklaceIcon = GameObject.FindGameObjectWithTag ("NecklaceIcon");
		potionIcon = GameObject.FindGameObjectWithTag ("PotionIcon");
		player = GameObject.Find ("Player").GetComponent<Player>();

		im = GameObject.FindGameObjectWithTag ("InventoryBody").GetComponent<InventoryMenu> ();
		player.calculateStats ();
		attackText.text = "ATK " + player.currentAttack.ToString();
		defenseText.text = "DEF " + player.currentDefense.ToString();
		criticalText.text = "CRIT " + player.currentCritical.ToString();

		if (player.hasWeapon) {
			weaponID = player.weaponSlot.ID;
			weaponEquipped = true;
		}

		if (player.hasArmor) {
			armorID = player.armorSlot.ID;
			armorEquipped = true;
		}

		if (player.hasNecklace) {
			necklaceID= player.necklaceSlot.ID;
			necklaceEquipped = true;
		}

		if (player.hasPotion) {
			potionID= player.potionSlot.ID;
			potionEquipped = true;
		}

		// Flips the inventory menu from its state in the scene, so a menu that starts active ends
		// up hidden.
		toggleInventoryMenu ();

	}
	
	void Update ()
	{
		displayedSouls = (int)player.souls;
		// Truncated each frame, as in the player's own HUD.
		soulsText.text = displayedSouls.numFormat ();

	}

	public void unequipButton(string itemType)
	{
		unequip (itemType, false);
	}

	public void unequip(string itemType, bool isSwap)
	{
		am.playSound ("Click");

		// With no free inventory slots, and when not swapping, the type is replaced by one that no
		// case matches. Nothing is unequipped, but the stats and texts still refresh.
		if (inv.checkSlots () <= 0 & !isSwap) {
			itemType = "No Equip";
		}

		switch(itemType)
		{
			
			case "Weapon":
			
			// The flag is read from the canvas found by the ResourceCanvas tag and cleared on this
			// one. The item goes back to the inventory by ID before the slot is emptied.
			if(rc.weaponEquipped)
			{
				weaponIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Empty");
				inv.addItem(player.weaponSlot.ID);
				player.weaponSlot = null;
				player.hasWeapon = false;
				weaponEquipped = false;
			}
			break;
			
			case "Armor":
							
			if (rc.armorEquipped)
			{
				armorIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Empty");
				inv.addItem(player.armorSlot.ID);
				player.armorSlot = null;
				player.hasArmor = false;
				armorEquipped = false;
			}
			break;
			
		case "Necklace":
			if (rc.necklaceEquipped)
			{
				necklaceIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Empty");
				inv.addItem(player.necklaceSlot.ID);
				player.necklaceSlot = null;
				player.hasNecklace = false;
				necklaceEquipped = false;
				
			}

			break;
		case "Potion":
			if (rc.potionEquipped)
			{
				potionIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Empty");
				inv.addItem(player.potionSlot.ID);
				player.potionSlot = null;
				player.hasPotion = false;
				potionEquipped = false;
				
			}
			
			break;
			}

		player.calculateStats ();
		attackText.text = "ATK " + player.currentAttack.ToString();
		defenseText.text = "DEF " + player.currentDefense.ToString();
		criticalText.text = "CRIT " + player.currentCritical.ToString();

	}


	public void hideInventoryEquip()
	{
		print ("Hide Inv Menu");
		// Hiding moves both menus away to (1000, 1000, 1) rather than deactivating them, so they
		// stay active.
		inventoryMenu.transform.position = new Vector3 (1000, 1000, 1);
		equipmentMenu.transform.position = new Vector3 (1000, 1000, 1);

	}

	public void showInventoryEquip()
	{
		print ("Show Inv Menu");
		inventoryMenu.transform.position = inventoryMenuPosition;
		equipmentMenu.transform.position = equipmentMenuPosition;
	}

	public void toggleInventoryMenuWithSound()
	{
		am.playSound ("Click");
		toggleInventoryMenu ();
	}

	public void toggleInventoryMenu()
	{
		if (inventoryMenu.activeSelf) {
			inventoryMenu.SetActive (false);
			// The equipment menu follows the inventory menu only in the Resources scene. Opening
			// it there also calls the inventory's loadPlayerEquipment.
			if (Application.loadedLevelName == "Resources")
				equipmentMenu.SetActive (false);
		} else {
			inventoryMenu.SetActive (true);
			if (Application.loadedLevelName == "Resources")
			{
				equipmentMenu.SetActive (true);
				inv.loadPlayerEquipment();
			}

		}
	}

	public void settingsMenu()
	{
		am.playSound ("Click");
		inventoryMenu.SetActive (false);
		equipmentMenu.SetActive (false);
		GameObject.Instantiate(Resources.Load("Prefabs/settingsCanvas"));
	}
}

[System.Serializable]
public class ResourceUpgrade
{
	/// <summary>
	/// Matched against fixed names in Player.calculateStats, where buffGeneral becomes the souls
	/// rate, slot count, chest level, magnet power or souls cap.
	/// </summary>
	public string name;
	public int level;
	public float cost;
	public float buffGeneral;
	public float buffGeneral2;
}
