/*
 * Keeps the player's item list and mirrors it as buttons under the InventoryBody object. Junk
 * items share one button whose quantity text counts the copies, while each copy of any other type
 * gets its own button. addItem and removeItem update both the list and the buttons, loadItem
 * rebuilds buttons from the existing list, and loadEquipment and loadPlayerEquipment set the
 * equipment icons on the ResourceCanvas. Items are fetched as database.items[id] and matched on
 * Item.ID against the same number, so each item's ID has to equal its index in the database.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

public class Inventory : MonoBehaviour
{

    private bool buttonExists;
    private Player player;
    public ToolTip_Canvas ttc;
    private ItemDatabase database;
    private GameObject invBody;
    /// <summary>
    /// Owned items, one entry per copy, kept across scene loads along with this object.
    /// </summary>
    public List<Item> inventory = new List<Item>();
    private List<int> itemSlots = new List<int>();
    private GameObject[] itemButtons;
    private ItemButton ib;
    private ResourceCanvas rc;
    
    
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this);
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        player = GameObject.Find("Player").GetComponent<Player>();
    }
    /// <summary>
    /// Free slots, e.g. 20 available with 17 buttons present gives 3; every object tagged
    /// ItemButton counts, wherever it sits.
    /// </summary>
    public int checkSlots()
    {
        itemButtons = GameObject.FindGameObjectsWithTag("ItemButton");
        MonoBehaviour.print("Player.slotsAvailable:" + player.slotsAvailable + " itembutton count:" + itemButtons.Count());
        return (player.slotsAvailable - itemButtons.Count());
    }

    public void addItem(int dbItemIndex)
    {
        // The Unity null test is also true once a cached body has been destroyed with its scene,
        // so the body is looked up again then.
        if (!invBody)
        {
            invBody = GameObject.FindGameObjectWithTag("InventoryBody");
        }
        checkSlots();
        // Copies held before this one is added.
        int itemCount = inventory.Where(l => l.ID == dbItemIndex).Count();
        // A new button is made for the first copy of any item and for every copy of a non-Junk
        // item; otherwise the existing Junk button's count goes up.
        if (itemCount == 0 || database.items[dbItemIndex].itemType != "Junk")
        {
            GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/Item"));
            clone.transform.parent = invBody.transform;
            clone.GetComponent<ItemButton>().ID = 0;
            ItemButton c = clone.GetComponent<ItemButton>();
            c.initializeButton(dbItemIndex, 1, database.items[dbItemIndex].itemType, database.items[dbItemIndex].cost);
        }
        else
        {
            itemButtons = GameObject.FindGameObjectsWithTag("ItemButton");
            foreach (GameObject button in itemButtons)
            {
                ib = button.GetComponent<ItemButton>();
                if (dbItemIndex == ib.ID)
                {
                    // Count before adding plus one, e.g. holding two Junk copies shows 3 after the
                    // third is added.
                    ib.itemQTY.text = (itemCount+1).ToString();
                }
            }
        }
        // The list is updated after the buttons, so itemCount above never includes the new copy.
        inventory.Add(database.items[dbItemIndex]);
    }

    public void removeItem(int dbItemIndex)
    {
        if (!invBody)
        {
            invBody = GameObject.FindGameObjectWithTag("InventoryBody");
        }
        // Copies held before this removal.
        int itemCount = inventory.Where(l => l.ID == dbItemIndex).Count();
       
        itemButtons = GameObject.FindGameObjectsWithTag("ItemButton");
        int indx = -1;
        foreach (GameObject button in itemButtons)
        {
            indx++;
            ib = button.GetComponent<ItemButton>();
            if (dbItemIndex == ib.ID)
            {
                // The last copy loses its button, and the open junk and equipment tooltips are
                // closed.
                if (itemCount == 1)
                {
                    MonoBehaviour.print("QTY==1");
                    DestroyObject(button);
                    ttc = GameObject.FindGameObjectWithTag("ToolTipCanvas").GetComponent<ToolTip_Canvas>();

                    if (ttc.ttj)
                    {
                        ttc.toggleToolTipJunk(false);
                    }
                    if (ttc.tte)
                    {
                        ttc.toggleToolTipEquip(false);
                    }
                }
                // Each non-Junk copy has a button of its own, so only the first matching button is
                // removed and the loop stops.
                if (database.items[dbItemIndex].itemType != "Junk")
                {
                    MonoBehaviour.print("!=Junk");
                    DestroyObject(button);
                    break;
                }
                else
                {
                    // The Junk count drops by one, e.g. 3 copies now show 2; with one copy this
                    // runs on the button already marked for destruction above.
                    ib.itemQTY.text = (itemCount-1).ToString();
                }
            }
        }

        // Removes the first entry with that ID; if none exists, Find gives null and the list stays
        // unchanged.
        Item item = inventory.Find(x => x.ID.Equals(dbItemIndex));
        inventory.Remove(item);
    }

    /// <summary>
    /// Uses rc as an earlier loadEquipment left it, since that is where rc is first looked up.
    /// </summary>
    public void loadPlayerEquipment()
    {
        if (player.hasWeapon)
        {
            rc.weaponIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Weapons/" + database.items[player.weaponSlot.ID].icon);
        }
        if (player.hasArmor)
        {
            rc.armorIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Armor/" + database.items[player.armorSlot.ID].icon);
        }
        if (player.hasNecklace)
        {
            rc.necklaceIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Necklaces/" + database.items[player.necklaceSlot.ID].icon);
        }
        if (player.hasPotion)
        {
            rc.potionIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Potions/" + database.items[player.potionSlot.ID].icon);
        }
    }
    /// <summary>
    /// Only slots the ResourceCanvas marks as equipped are loaded; for each, the icon is loaded
    /// from Prefabs/Inventory under the category folder and icon name, the item goes into the
    /// player's slot and its ID onto the canvas.
    /// </summary>
    public void loadEquipment(int weaponID, int armorID, int necklaceID, int potionID)
    {
        MonoBehaviour.print("Load Equipment has been called");
        if (!rc)
        {
            rc = GameObject.FindGameObjectWithTag("ResourceCanvas").GetComponent<ResourceCanvas>();
        }
        if (rc.weaponEquipped)
        {
            rc.weaponIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Weapons/" + database.items[weaponID].icon);
            player.weaponSlot = database.items[weaponID];
            rc.weaponID = weaponID;
        }
        if (rc.armorEquipped)
        {
            rc.armorIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Armor/" + database.items[armorID].icon);
            player.armorSlot = database.items[armorID];
            rc.armorID = armorID;
        }
        if (rc.necklaceEquipped)
        {
            rc.necklaceIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Necklaces/" + database.items[necklaceID].icon);
            player.necklaceSlot = database.items[necklaceID];
            rc.necklaceID = necklaceID;
        }
        if (rc.potionEquipped)
        {
            rc.potionIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Inventory/Potions/" + database.items[potionID].icon);
            player.potionSlot = database.items[potionID];
            rc.potionID = potionID;
        }
    }
    /// <summary>
    /// Rebuilds the button for one existing list entry without changing the list, so itemCount
    /// already includes this copy.
    /// </summary>
    public void loadItem(int dbItemIndex)
    {
        if (!invBody)
        {
            invBody = GameObject.FindGameObjectWithTag("InventoryBody");
        }
        int itemCount = inventory.Where(l => l.ID == dbItemIndex).Count();
        buttonExists = false;
        // For Junk, checks whether a button carrying this ID is already present in the scene.
        if (database.items[dbItemIndex].itemType == "Junk")
        {
            itemButtons = GameObject.FindGameObjectsWithTag("ItemButton");
            foreach (GameObject button in itemButtons)
            {
                if (button.GetComponent<ItemButton>().ID == database.items[dbItemIndex].ID)
                {
                    buttonExists = true;
                }
            }
        }
        // Once a button carries this Junk ID, later calls set its text to the full count; three
        // copies loaded one by one end with the text 3.
        if (itemCount == 0 || database.items[dbItemIndex].itemType != "Junk" || !buttonExists)
        {
            GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/Item"));
            clone.transform.parent = invBody.transform;
            clone.GetComponent<ItemButton>().ID = 0;
            ItemButton c = clone.GetComponent<ItemButton>();
            c.initializeButton(dbItemIndex, 1, database.items[dbItemIndex].itemType, database.items[dbItemIndex].cost);
        }
        else
        {
            itemButtons = GameObject.FindGameObjectsWithTag("ItemButton");
            foreach (GameObject button in itemButtons)
            {
                ib = button.GetComponent<ItemButton>();
                if (dbItemIndex == ib.ID)
                {
                    ib.itemQTY.text = itemCount.ToString();
                }
            }
        }
    }
}
