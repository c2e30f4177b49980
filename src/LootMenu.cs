using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LootMenu : MonoBehaviour {

    public ToolTip_Canvas ttc;
    GameManager gm;
    GameObject lootBody;
    ItemDatabase database;
    GameObject[] itemButtons;
    LootItemButton lib;
    //this list contains the items in the loot menu
    List<Item> loot = new List<Item>();
    
    void Start () {
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        lootBody = GameObject.FindGameObjectWithTag("LootBody");
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        loadItems();
    }

    public void loadItems() {
        // gm.invEarnedInSession is walked only while building this copy, so the loading loop never
        // iterates over it directly.
        List<int> invFreshCopy = new List<int>(); //this is needed so the same list can be accessed while it's actively staying in loadItem
        
        foreach (int id in gm.invEarnedInSession) {
            print("added item:" + database.items[id].name);
            invFreshCopy.Add(id);
        }

        foreach(int id in invFreshCopy) {
            loadItem(id);
        }
    }

    void loadItem (int i) {
        print("Load a button for i:" + i);
        addItem(i);
    }

//this can add an item to the menu (don't use when loading a loot session)
    public void addItem(int dbItemIndex){
        int checkQTY =
            (from l in loot
                where l.ID == dbItemIndex
                select l).Count();
        // Only Junk stacks on one button; every other item gets its own button even when it's a
        // repeat.
        if (checkQTY == 0 || database.items[dbItemIndex].itemType != "Junk"){
            GameObject itemClone = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/LootItem"));
            itemClone.transform.parent = lootBody.transform; //this sets the content as the parent for the newly created itembuttons

            //ID is first, QTY is second, then icon
            itemClone.GetComponent<LootItemButton>().ID = 0; //set the position in the database for this button. As of right now, empty.
            LootItemButton lItemButton = itemClone.GetComponent<LootItemButton>();
            lItemButton.initializeButton(dbItemIndex, 1, database.items[dbItemIndex].itemType, database.items[dbItemIndex].cost);
        } else {
            itemButtons = GameObject.FindGameObjectsWithTag("LootItemButton");
            
            foreach(GameObject invButton in itemButtons) {
                lib = invButton.GetComponent<LootItemButton>();

                if (dbItemIndex == lib.ID) {
                    // checkQTY counts copies already in loot before this add, so the new label is
                    // that count plus one, e.g. 2 existing gives 3.
                    lib.itemQTY.text = (checkQTY+1).ToString();
                }
            }          
        }
        //this will create a mirror list to access
        loot.Add(database.items[dbItemIndex]);
    }

    public void removeItem (int dbItemIndex) {
        int checkQTY =
            (from l in loot
                where l.ID == dbItemIndex
                select l).Count();
        itemButtons = GameObject.FindGameObjectsWithTag("LootItemButton");
        print("QTY:" + checkQTY);
        int runCount = 0;
        foreach(GameObject invButton in itemButtons) {
            lib = invButton.GetComponent<LootItemButton>();

            if (dbItemIndex == lib.ID) {
                if (checkQTY == 1) {
                    // The last copy goes, so its button is destroyed and any tooltip left open on
                    // it is closed.
                    DestroyObject(invButton);
                    ttc = GameObject.FindGameObjectWithTag("ToolTipCanvas").GetComponent<ToolTip_Canvas>();
                    if (ttc.ttj){
                        ttc.toggleToolTipJunk(false);
                    }
                    if (ttc.tte){
                        ttc.toggleToolTipEquip(false);
                    }
                }
                
                // Non-Junk items have one button each, so destroy the first match and stop.
                if (database.items[dbItemIndex].itemType != "Junk"){
                    DestroyObject(invButton);
                    break;
                }
                
                // Still runs after a destroy at quantity 1, which is harmless since the object is
                // already going.
                lib.itemQTY.text = (checkQTY-1).ToString();
            }
            runCount++;
        }

        // Find returns the first item with this ID; Remove then takes out that one entry.
        Item itemFoundAndRemoved = loot.Find(x => x.ID.Equals(dbItemIndex));
        loot.Remove(itemFoundAndRemoved);
    }
}
