/*
 * Represents one stack in the loot menu, with the same tag lookups, hover tooltip and icon loading
 * as inventory buttons. Its take method moves one unit into the inventory. initializeButton sets
 * the item up, and LootCanvas.takeAll calls take on every button tagged LootItemButton. The
 * remaining count lives in the itemQTY text, which take parses and lowers until the button
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class LootItemButton : MonoBehaviour {
    /// <summary>
    /// Set by initializeButton and only printed; take reads the count from the itemQTY text
    /// instead.
    /// </summary>
    private int quantity;//used to see quantity of item

    public ToolTip_Canvas ttc;
    GameObject toolTipEquip;
    bool isHovered;
    public int ID;
    public Image itemIcon;
    public Text itemQTY; //set this if you want to display qty
    public Sprite spr; //passed into database
    public string itemType;
    AudioManager am;
    /// <summary>
    /// Cleared for two seconds after each full warning, so further takes on this button in that
    /// time show no warning.
    /// </summary>
    public bool canPlayInventoryFull = true;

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
    LootMenu lm;
    
    void Start () {
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        ttc = GameObject.FindGameObjectWithTag("ToolTipCanvas").GetComponent<ToolTip_Canvas>();
        lm = GameObject.FindGameObjectWithTag("LootBody").GetComponent<LootMenu>();
        
        try {
            attackText = GameObject.FindGameObjectWithTag("AttackText").GetComponent<Text>();
            defenseText = GameObject.FindGameObjectWithTag("DefenseText").GetComponent<Text>();
            criticalText = GameObject.FindGameObjectWithTag("CriticalText").GetComponent<Text>();
        } catch {
            
        }
        
        rc = GameObject.FindGameObjectWithTag("ResourceCanvas").GetComponent<ResourceCanvas>();
        inv = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();
        weaponIcon = GameObject.FindGameObjectWithTag("WeaponIcon");
        armorIcon = GameObject.FindGameObjectWithTag("ArmorIcon");
        necklaceIcon = GameObject.FindGameObjectWithTag("NecklaceIcon");
        potionIcon = GameObject.FindGameObjectWithTag("PotionIcon");
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    public void pointerEnter(){
        isHovered = true;
        StartCoroutine( this.delayedToolTip( 0.4f ) );
    }

    public void pointerExit(){
        isHovered = false;
        if (ttc.ttj){
            ttc.toggleToolTipJunk(false);
        }
        if (ttc.tte){
            ttc.toggleToolTipEquip(false);
        }
    }

    public void take() {
        print("Player Max Inventory Space:" + player.slotsAvailable + " Inventory Slots Available:" + inv.checkSlots());
        //cancel this if there are no inventory slots available
        if (inv.checkSlots() <= 0) {
            if (canPlayInventoryFull){
                am.playSound("InventoryFull");
                print("INV FULL 1");
                Instantiate(Resources.Load("Prefabs/InventoryFullCanvas"));
                StartCoroutine(inventoryFullCoolDown(2));
            }
        }else{
            //check if it's capped already
            int checkQTY =
            		(from l in inv.inventory
            		where l.ID == this.ID
            		select l).Count();

            // The count is the number of inventory entries with this ID; at 99 or more, no unit is
            // taken.
            if (checkQTY >= 99){
                if (canPlayInventoryFull){
                    am.playSound("InventoryFull");
                    print("INV FULL 2");
                    Instantiate(Resources.Load("Prefabs/InventoryFullCanvas"));
                    StartCoroutine(inventoryFullCoolDown(2));
                }
            } else {
                // Adds a single unit per call, whatever count the label shows.
                inv.addItem(ID);

                print("quantity" + quantity);
                int qty;
                // The count is read back from the label: "3" becomes "2" after this take, while
                // "1" hides both tooltips and destroys the button so no tooltip stays open for it.
                int.TryParse(itemQTY.text, out qty);
                if (qty == 1){
                    ttc.toggleToolTipJunk(false);
                    ttc.toggleToolTipEquip(false);
                    Destroy(this.gameObject);
                } else {
                    itemQTY.text = (qty-1).ToString(); //text returns a string so convert this
                }
            }
        }
    }

    public void initializeButton(int i, int qty, string it, float c){
        
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        ID = i;

        if (database){
            string prefabString = "Prefabs/Inventory/";
            if(database.items[ID].itemType == "Weapon"){prefabString += "Weapons/";}
            if(database.items[ID].itemType == "Potion"){prefabString += "Potions/";}
            if(database.items[ID].itemType == "Necklace"){prefabString += "Necklaces/";}
            if(database.items[ID].itemType == "Armor"){prefabString += "Armor/";}
            if(database.items[ID].itemType == "Junk"){prefabString += "Junk/";}

            itemIcon.sprite = Resources.Load<Sprite>(prefabString + database.items[ID].icon);
            
            // Unlike inventory buttons, a quantity of 1 still shows "1", which take needs to
            // recognise the last unit.
            itemQTY.text = qty.ToString();
            print("QUANTITY SET" + qty.ToString());
            quantity = qty;
            itemType = it;
            cost = c;

            //toggle utility buttons
            if (itemType == "Junk" || Application.loadedLevelName == "Reward"){
                
            } else {
                // The label is hidden for non-junk items outside the Reward scene, but its text is
                // still set, so take can keep counting from it.
                ToggleItemQTY(false);
            }
        }
    }

    void ToggleItemQTY(bool b){
        itemQTY.enabled = false;
    }

    IEnumerator inventoryFullCoolDown (float delay){
        canPlayInventoryFull = false;
        yield return new WaitForSeconds(delay);
        canPlayInventoryFull = true;
    }

    IEnumerator delayedToolTip (float delay){
        yield return new WaitForSeconds(delay);
        // The tooltip opens only if the pointer is still over the button after the delay.
        if (isHovered){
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

            if (itemType == "Junk"){
                ttc.toggleToolTipJunk(true);
            }
            if (itemType != "Junk"){
                ttc.toggleToolTipEquip(true);
            }
        }
    }
}
