using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour {

    //this script determines if the inventory slot is locked or not
    Image img;
    
    public int slotNumber; //1 is the first, 2 is the second, etc.

    Player player;
    
    void Start () {
        img = GetComponent<Image>();
        player = GameObject.Find("Player").GetComponent<Player>();

        // Slot numbers start at 1, so with slotsAvailable 3 the slots numbered 4 and above appear
        // locked and slots 1 to 3 stay open.
        if (player.slotsAvailable < slotNumber) {
            locked();
        }
    }

    void locked () {
        img.sprite = Resources.Load<Sprite>("Prefabs/Inventory/Lock");
        img.color = Color.white;
    }
	
	void Update () {
	
	}
}
