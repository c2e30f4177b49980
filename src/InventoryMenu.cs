/*
 * Fills the inventory screen when it opens: each copy in the Inventory list gets a loadItem call,
 * and in the Resources scene the IDs from the player's four equipment slots go to
 * Inventory.loadEquipment.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryMenu : MonoBehaviour
{

    private Inventory inv;
    private GameObject invBody;
    private Player p;
    // Use this for initialization
    void Start()
    {
        p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        inv = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();
        invBody = GameObject.FindGameObjectWithTag("InventoryBody");
        loadItems();
        if (Application.loadedLevelName == "Resources")
        {
            loadEquipment();
        }
    }
    public void loadItems()
    {
        List<int> items = new List<int>();
        foreach (Item i in inv.inventory)
        {
            items.Add(i.ID);
        }
        // One call per copy, so Junk counts build up on a shared button.
        foreach (int id in items)
        {
            inv.loadItem(id);
        }

    }

    public void loadEquipment()
    {
        // -1 stays for any slot that holds no item.
        int w = -1;
        int a = -1;
        int n = -1;
        int pot = -1;
        if (p.weaponSlot != null)
        {
            w = p.weaponSlot.ID;
        }
        if (p.armorSlot != null)
        {
            a = p.armorSlot.ID;
        }
        if (p.necklaceSlot != null)
        {
            n = p.necklaceSlot.ID;
        }
        if (p.potionSlot != null)
        {
            pot = p.potionSlot.ID;
        }
        inv.loadEquipment(w, a, n, pot);
    }
}
