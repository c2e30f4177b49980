/*
 * Shows a tooltip for the item in one of the player's four equipment slots when the pointer rests
 * on its icon. pointerEnter reads the item ID from the slot that matches et and starts
 * delayedToolTip, while pointerExit clears isHovered and ID and hides a shown tooltip. After 0.4
 * seconds the coroutine fills the tooltip canvas from the item database, but only if the pointer
 * is still over the icon, so a quick pass shows nothing. Start looks up all references once, by
 * tag or by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EquipmentIconButton : MonoBehaviour {
    public enum equipmentType { weapon, necklace, potion, armor };
    /// <summary>
    /// Chooses which player slot pointerEnter reads.
    /// </summary>
    public equipmentType et;
    public ToolTip_Canvas ttc;
    private GameObject toolTipEquip;
    private bool isHovered;
    public GameObject equipButton;
    /// <summary>
    /// Index into database.items of the hovered slot's item; it is set on enter and reset to -1 on
    /// exit.
    /// </summary>
    public int ID;
    public Image itemIcon;
    public Text itemQTY;
    public Sprite spr;
    public string itemType;
    private float cost;
    private Text attackText, defenseText, criticalText;
    private Inventory inv; 
    private ItemDatabase database;
    private GameObject weaponIcon;
    private GameObject armorIcon;
    private GameObject necklaceIcon;
    private GameObject potionIcon;
    private ResourceCanvas rc;
    private Player player;
    private AudioManager am;

	// Use this for initialization
	void Start () {
        ttc = GameObject.FindGameObjectWithTag("ToolTipCanvas").GetComponent<ToolTip_Canvas>();
        // These lookups sit inside a try because a missing tag or object makes them throw; the
        // empty catch leaves the failing field and any after it null, and Start carries on.
        try
        {
            attackText = GameObject.FindGameObjectWithTag("AttackText").GetComponent<Text>();
            defenseText = GameObject.FindGameObjectWithTag("DefenseText").GetComponent<Text>();
            criticalText = GameObject.FindGameObjectWithTag("CriticalText").GetComponent<Text>();
        }
        catch
        {
            
        }
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        itemIcon = GetComponent<Image>();
        rc = GameObject.FindGameObjectWithTag("ResourceCanvas").GetComponent<ResourceCanvas>();
        inv = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();
        weaponIcon = GameObject.FindGameObjectWithTag("WeaponIcon");
        armorIcon = GameObject.FindGameObjectWithTag("ArmorIcon");
        necklaceIcon = GameObject.FindGameObjectWithTag("NecklaceIcon");
        potionIcon = GameObject.FindGameObjectWithTag("PotionIcon");
        // The player is found by object name here, not by tag.
        player = GameObject.Find("Player").GetComponent<Player>();
	}
	
    
    public void pointerEnter()
    {
        
        switch (et)
        { 
            case equipmentType.weapon:
                // An empty slot starts no tooltip, and ID keeps its previous value.
                if (player.hasWeapon)
                {
                    ID = player.weaponSlot.ID;
                    isHovered = true;
                    StartCoroutine(delayedToolTip(0.4f));
                }
                break;
            case equipmentType.armor:
                if (player.hasArmor)
                {
                    ID = player.armorSlot.ID;
                    isHovered = true;
                    StartCoroutine(delayedToolTip(0.4f));
                }
                break;
            case equipmentType.necklace:
                if (player.hasNecklace)
                {
                    ID = player.necklaceSlot.ID;
                    isHovered = true;
                    StartCoroutine(delayedToolTip(0.4f));
                }
                break;
            case equipmentType.potion:
                if (player.hasPotion)
                {
                    ID = player.potionSlot.ID;
                    isHovered = true;
                    StartCoroutine(delayedToolTip(0.4f));
                }
                break;

        }
    }
    public void pointerExit()
    {
        isHovered = false;
        // -1 marks that no item is hovered.
        ID = -1;
        if (ttc.tte)
        {
            ttc.toggleToolTipEquip(false);
        }
    }
    IEnumerator delayedToolTip(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Checked after the wait, so leaving the icon within 0.4 seconds cancels the tooltip.
        if (isHovered)
        {
            // The icon sprite comes from this button's own Image, while every text and stat comes
            // from the database entry at ID.
            ttc.initializeToolTips(database.items[ID].name, 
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
                database.items[ID].requiredLevel);
            ttc.toggleToolTipEquip(true);
        }
    }
    
}
