/*
 * Shows a dropped item's icon and name on a canvas, then plays a reveal animation after a delay.
 * initialize fills both fields right away and starts the timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemDropCanvas : MonoBehaviour {

    public Image itemIcon;

    ItemDatabase database;
    public Text itemTitle;
    
	public void initialize (float d, int i) {

        database = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        string prefabString = "Prefabs/Inventory/";
        if(database.items[i].itemType == "Weapon"){prefabString += "Weapons/";}
        if(database.items[i].itemType == "Potion"){prefabString += "Potions/";}
        if(database.items[i].itemType == "Necklace"){prefabString += "Necklaces/";}
        if(database.items[i].itemType == "Armor"){prefabString += "Armor/";}
        if(database.items[i].itemType == "Junk"){prefabString += "Junk/";}

        itemIcon.sprite = Resources.Load<Sprite>(prefabString + database.items[i].icon);
        itemTitle.text = database.items[i].name;
        
        StartCoroutine(delayedItemDropAnimation(d, i));
    }

    IEnumerator delayedItemDropAnimation(float delay, int id){
        yield return new WaitForSeconds(delay);
        // GetComponentInChildren also searches this object, so the first Animator found on it or
        // below gets the "isShow" trigger once d seconds have passed.
        GetComponentInChildren<Animator>().SetTrigger("isShow");
    }
}
