/*
 * Represents an item dropped in the world. initializeItemDrop loads its icon from the database
 * record's type folder and keeps the index in id. Any collision marks the drop active, and
 * itemCooldown clears isCool for a given time.
 */
using UnityEngine;
using System.Collections;

public class ItemDrop : MonoBehaviour {

    public SpriteRenderer icon;
    public bool isActive;
    ItemDatabase database;
    public int id;
    public bool isExpired; //this limits callbacks into gamemanager if false
    public bool isCool = true;

	void Start () {
        // IgnoreLayerCollision sets a global physics rule, so objects on layer 0 stop colliding
        // with each other across the scene, not only with this drop.
        Physics.IgnoreLayerCollision(0, 0);
	}

    public void initializeItemDrop(int ID) {
        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        string prefabString = "Prefabs/Inventory/";
        if(database.items[ID].itemType == "Weapon"){prefabString += "Weapons/";}
        if(database.items[ID].itemType == "Potion"){prefabString += "Potions/";}
        if(database.items[ID].itemType == "Necklace"){prefabString += "Necklaces/";}
        if(database.items[ID].itemType == "Armor"){prefabString += "Armor/";}
        if(database.items[ID].itemType == "Junk"){prefabString += "Junk/";}

        icon.sprite = Resources.Load<Sprite>(prefabString + database.items[ID].icon);
        id = ID;
    }

    void OnCollisionEnter(Collision collisionInfo){
        // Any collision sets isActive, and nothing in this class resets it.
        isActive = true;
    }

    public IEnumerator itemCooldown (float delay){
        print("Item Cooldown");
        // Must be started with StartCoroutine; isCool stays false for delay seconds, then turns
        // true again.
        isCool = false;
        yield return new WaitForSeconds(delay);
        isCool = true;
    }
}
