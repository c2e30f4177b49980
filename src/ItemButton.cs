/*
 * Drives one inventory button. initializeButton loads the item's icon from a Resources folder
 * chosen by its database type, then sets up the quantity label and equip control. Hovering for 0.4
 * seconds fills and opens a tooltip. equip moves the item from the inventory into its player slot,
 * first unequipping any item already there through ResourceCanvas, while sell turns it into souls.
 * Start gathers the scene objects by tag, and initializeButton must run before hover, equip or
 * sell because they read the database and ID it sets; both equip and sell end by recalculating
 * player stats and rewriting the stat texts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {
    public ToolTip_Canvas ttc;
    GameObject toolTipEquip;
    bool isHovered;
    public GameObject equipButton;
    public int ID;
    public Image itemIcon;
    public Text itemQTY; //set this if you want to display qty
    public Sprite spr; //passed into database
    public string itemType;
    AudioManager am;

    float cost;

    Text attackText;
    Text defenseText;
    Text criticalText;

    Inventory inv;
    ItemDatabase database;
    GameObject weaponIcon;
    GameObject armorIcon;
    GameObject necklaceIcon;
    GameObject potionIcon;
    ResourceCanvas rc;
    Player player;
    
    void Start () {
        ttc = GameObject.FindGameObjectWithTag("ToolTipCanvas").GetComponent<ToolTip_Canvas>();
        
        // The three lookups share one try, so a failure on one stops the rest and those texts stay
        // null; every later write to them is wrapped in its own try block.
        try {
            attackText = GameObject.FindGameObjectWithTag("AttackText").GetComponent<Text>();
            defenseText = GameObject.FindGameObjectWithTag("DefenseText").GetComponent<Text>();
            criticalText = GameObject.FindGameObjectWithTag("CriticalText").GetComponent<Text>();
        } catch {
            
        }
        
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        // Only this lookup tolerates a missing tagged object, leaving rc null here instead of
        // throwing.
        rc = GameObject.FindGameObjectWithTag("ResourceCanvas")?.GetComponent<ResourceCanvas>();
        inv = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();
        weaponIcon = GameObject.FindGameObjectWithTag("WeaponIcon");
        armorIcon = GameObject.FindGameObjectWithTag("ArmorIcon");
        necklaceIcon = GameObject.FindGameObjectWithTag("NecklaceIcon");
        potionIcon = GameObject.FindGameObjectWithTag("PotionIcon");
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    public void pointerEnter(){
        isHovered = true;
        // The coroutine checks isHovered only after the delay, so a pointer that leaves within 0.4
        // seconds opens no tooltip.
        StartCoroutine( this.delayedToolTip( 0.4f ) );
    }

    public void pointerExit(){
        isHovered = false;
        // Hides whichever tooltip ttc reports as open, junk or equipment.
        if (ttc.ttj){
            ttc.toggleToolTipJunk(false);
        }
        if (ttc.tte){
            ttc.toggleToolTipEquip(false);
        }
    }

    public void initializeButton(int i, int qty, string it, float c){
        
        // database is first set here and not in Start, so tooltips, level checks and equipping all
        // depend on this call having run.
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        ID = i;

        if (database){
            // The folder follows the record's type, so a "Weapon" whose icon is "sword" loads
            // Prefabs/Inventory/Weapons/sword; a type matching none of the five leaves the path as
            // Prefabs/Inventory/ plus the icon.
            string prefabString = "Prefabs/Inventory/";
            if(database.items[ID].itemType == "Weapon"){prefabString += "Weapons/";}
            if(database.items[ID].itemType == "Potion"){prefabString += "Potions/";}
            if(database.items[ID].itemType == "Necklace"){prefabString += "Necklaces/";}
            if(database.items[ID].itemType == "Armor"){prefabString += "Armor/";}
            if(database.items[ID].itemType == "Junk"){prefabString += "Junk/";}

            itemIcon.sprite = Resources.Load<Sprite>(prefabString + database.items[ID].icon);
            
            itemQTY.text = qty.ToString();
            // A single item shows no number, so only stacks display a count, such as "3".
            if (qty == 1){
                itemQTY.text = string.Empty;
            }
            // itemType comes from the caller's argument, while the icon path above uses the
            // database record's own type.
            itemType = it;
            cost = c;

            //toggle utility buttons
            if (itemType == "Junk" || Application.loadedLevelName == "Reward"){
                // Junk, and any item shown in the Reward scene, loses the equip button; every
                // other item takes the else branch and has its quantity label hidden instead.
                ToggleEquipButton(false);
            } else {
                ToggleItemQTY(false);
            }
        }
    }

    public bool isLevelMet(){
        bool cleared;
        // The player's level must be at least requiredLevel: an item needing 5 fails at level 4
        // and passes at level 5. A failure plays the "InventoryFull" sound and spawns the level
        // warning canvas.
        if (database.items[ID].requiredLevel > player.xpLevel){
            cleared = false;
            am.playSound("InventoryFull");
            Instantiate(Resources.Load("Prefabs/LevelNotHighEnoughCanvas"));
        } else {
            cleared = true;
        }
        return cleared;
    }

    public void equip(){
        am.playSound("Click");
        // The click sound plays whether or not the level check passes; only a pass equips.
        if (isLevelMet()){
            equipping();
        }
    }

    void equipping(){

        print("Equipping item type:" + itemType);
        print("rc.weaponequipped:" + rc.weaponEquipped);
        // Each case follows the same steps for its slot: unequip the current item with true as the
        // second argument, set the slot icon from the matching folder, and put the database record
        // in the player's slot with its flag. It then removes the item from the inventory and
        // stores this button's ID and the equipped flag in ResourceCanvas. An itemType matching no
        // case changes nothing, but stats are still recalculated below.
        switch (itemType){
        case "Weapon":
            if (rc.weaponEquipped){
				// Runs before this item's ID and equipped flag are written into rc.
				rc.unequip("Weapon", true);
			}
            print("Equipping Weapon");
            am.playSound("Equip");
            weaponIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Weapons/" + database.items[ID].icon);
            player.weaponSlot = database.items[ID];
            player.hasWeapon = true;
            // Removal uses the record's own ID field, while rc.weaponID below stores the button's
            // ID, the database index given to initializeButton.
            inv.removeItem(database.items[ID].ID);
            rc.weaponID = ID;
            rc.weaponEquipped = true;
            break;
        case "Armor":
            //unequip current item
            if (rc.armorEquipped){
				rc.unequip("Armor", true);
			}
            
            //equip item
            am.playSound("Equip");
            armorIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Armor/" + database.items[ID].icon);
            player.armorSlot = database.items[ID];
            player.hasArmor = true;
            inv.removeItem(database.items[ID].ID);
            rc.armorID = ID;
            rc.armorEquipped = true;
            break;
        case "Necklace":
            //unequip current item
            if (rc.necklaceEquipped){
				rc.unequip("Necklace", true);
			}
            
            //equip item
            am.playSound("Equip");
            necklaceIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Necklaces/" + database.items[ID].icon);
            player.necklaceSlot = database.items[ID];
            player.hasNecklace = true;
            inv.removeItem(database.items[ID].ID);
            rc.necklaceID = ID;
            rc.necklaceEquipped = true;
            break;
        case "Potion":
            //unequip current item
            if (rc.potionEquipped){
				rc.unequip("Potion", true);
			}

            //equip item
            am.playSound("Equip");
            potionIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Potions/" + database.items[ID].icon);
            player.potionSlot = database.items[ID];
            player.hasPotion = true;
            inv.removeItem(database.items[ID].ID);            
            rc.potionID = ID;
            rc.potionEquipped = true;
            break;
        default:
            break;
        }
        // Stats are recalculated after the slot change so the texts below show the new totals;
        // as in sell, a missing text is skipped.
        player.calculateStats();
        try {
            attackText.text = "ATK " + player.currentAttack.ToString();
            defenseText.text = "DEF " + player.currentDefense.ToString();
            criticalText.text = "CRIT " + player.currentCritical.ToString();
        } catch {

        }
    }

    public void sell(){
        am.playSound("SellItem");
        // Souls are capped at soulsMax: with 95 souls, a cap of 100 and a cost of 10, the result
        // is 100, not 105.
        player.souls += cost;
        if (player.souls > player.soulsMax){
            player.souls = player.soulsMax;
        }
        print("remove item ID:"+ID);
        // Removes by the button's ID, the database index passed to initializeButton.
        inv.removeItem(ID);
        player.calculateStats();
        try {
            attackText.text = "ATK " + player.currentAttack.ToString();
            defenseText.text = "DEF " + player.currentDefense.ToString();
            criticalText.text = "CRIT " + player.currentCritical.ToString();            
        } catch {

        }
    }

    void ToggleEquipButton(bool b){
        equipButton.SetActive(b);
    }

    void ToggleItemQTY(bool b){
        itemQTY.enabled = false;
    }

    IEnumerator delayedToolTip (float delay){
        yield return new WaitForSeconds(delay);
        if (isHovered){
            // Every tooltip field comes from the database record at ID, except the icon, which is
            // the sprite already loaded on this button.
            ttc.initializeToolTips(
                database.items[ID].name, 
                database.items[ID].description, 
                itemIcon.sprite, 
                database.items[ID].cost,
                database.items[ID].buffAttack,
                database.items[ID].buffDefense,
                database.items[ID].buffCritical,
                database.items[ID].buffHPMax,
                database.items[ID].itemType,
                database.items[ID].equipmentType,
                database.items[ID].itemGrade,
                database.items[ID].requiredLevel
            );

            // The choice uses the itemType stored at initialization: junk gets the junk tooltip
            // and every other type the equipment tooltip.
            if (itemType == "Junk"){
                ttc.toggleToolTipJunk(true);
            }
            if (itemType != "Junk"){
                ttc.toggleToolTipEquip(true);
            }
        }   
    }
}
