/*
 * Drives input in the Resources scene, where the player earns souls from a pot and spends them on
 * chests. Each frame it checks hotkeys, then raycasts from the mouse. While the inventory menu is
 * closed, hovering collects soul drops and hands item drops to takeItem, which decides whether the
 * inventory has room. A left click inside a box around the pot spawns a soul with a random push. A
 * click on the chest pays ch.chestCost in souls and spawns one ItemDrop per ID returned by
 * Chest.rollForItem. The player must face 1 for the pot and 0 for the chest, and a click while
 * facing the other way only turns it.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ClickManager_Resources : MonoBehaviour {
    public bool isFull = false;
    public GameObject inventoryMenu;
    public Vector3 mousePoint;
    public GameObject chest;
    int forceX;
	int forceZ;
	GameObject soul;
	GameObject itemDrop;
	ResourceCanvas rc;
	private AnimationController ac;
	private AudioManager am;
	public Transform potTransform;
	private PlayerAnimationController pac;
	private GameObject clickParticle;
	private GameObject FloatingText;
	private Player player;
	private Vector3 textPos;
	private Rigidbody rb;
	private Inventory inv;
	public ItemDatabase database;
	public GameObject equipmentMenu;
	private Chest ch;
	private GameObject chestMesh;
	private List<int> chestItems;
	private PotAnimationController potAC;
	private chestAnimationController chestAC;
    /// <summary>
    /// Cleared for 0.2 s after each inventory-full notice, so hovering over a blocked item every
    /// frame does not repeat the sound and canvas.
    /// </summary>
    public bool canPlayInventoryFull  = true;

	// Use this for initialization
	void Start () {
		potAC = 		GameObject.FindGameObjectWithTag ("Pot").GetComponent<PotAnimationController> ();
		database = 		GameObject.FindGameObjectWithTag ("Item Database").GetComponent<ItemDatabase>();
		chestAC = 		GameObject.FindGameObjectWithTag ("Chest").GetComponent<chestAnimationController> ();
		inv = 			GameObject.FindGameObjectWithTag ("Inventory").GetComponent<Inventory> ();
		rc = 			GameObject.FindGameObjectWithTag ("ResourceCanvas").GetComponent<ResourceCanvas> ();
		player = 		GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		ch = 			GameObject.FindGameObjectWithTag ("ChestCanvas").GetComponent<Chest> ();
		chestMesh = 	GameObject.FindGameObjectWithTag ("Chest");
		pac = 			GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerAnimationController> ();
		am = 			GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	

	void Update () {
		hotkeys();
		Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray1,out hit)){
			//allow player to pick up an item ONLY when the inventory is closed!
			if(!inventoryMenu.activeSelf){
				mousePoint = hit.point;
				if(hit.collider.gameObject.tag == "SoulDrop")
				{
					SoulDrop sp = hit.collider.gameObject.GetComponent<SoulDrop>();
					if(sp.isActive){
					//pick this up!
					player.incSouls(1);
					am.playSound("SoulPickup"); 
					DestroyObject(hit.collider.gameObject);
					}
				}
				if(hit.collider.gameObject.tag == "ItemDrop")
				{
					ItemDrop itemDrop = hit.collider.gameObject.GetComponent<ItemDrop>();
                    // A drop is only taken while it is active, not expired and cool; after each
                    // attempt, its itemCooldown coroutine runs for 2 seconds.
                    if (itemDrop.isActive & !itemDrop.isExpired && itemDrop.isCool)
                    {
				        print ("Item is Cooled Down"); 
						takeItem(hit.collider.gameObject);
						StartCoroutine(itemDrop.itemCooldown(2f));

					}else{

					}

				}
			}

			if (Input.GetMouseButtonDown (0)) {
				//Got em! do something to him! uh
                //Clicks the Pot
				if(hit.point.x >= potTransform.position.x - 1.8f & 
                    hit.point.x <= potTransform.position.x + 2.4f &
                    hit.point.y >= potTransform.position.y - 1.0f & 
               hit.point.y <= potTransform.position.y + 7.0f){
					if(player.facing == 0)
					{
						player.setFacing(1);
					}else
					{
						//clickParticle from player
						clickParticle = Instantiate(Resources.Load("Prefabs/HitEffect")) as GameObject;
						clickParticle.transform.position = hit.point ;
						pac.setAnimation("attack");
						am.playSound("IndividualPunch");
						soul = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/SoulDrop"));
						rb = soul.GetComponent<Rigidbody>();
						potAC.setAnimation(PotAnimationController.Animations.hit);
						rb.AddForce(Vector3.up * 100);
						// RandomRange with ints excludes the top value, so forceX is -65 to 64
						// along Vector3.left, pushing the soul either way, and forceZ is 0 to 19
						// along negative z.
						forceX = UnityEngine.Random.RandomRange(-65,65);
						forceZ = UnityEngine.Random.RandomRange(0,20);
						rb.AddForce(Vector3.left * forceX);
						rb.AddForce(Vector3.forward * -forceZ);
					}
				}


                //Clicks the chest
                if (hit.collider.gameObject.tag == "Chest" && 
                    !equipmentMenu.activeSelf && 
                    player.souls >= ch.chestCost 
					&& ch.chestCost != 0 )
                {
					// Opening needs the equipment menu closed, enough souls and a nonzero cost;
					// the souls are paid before the roll, so an empty roll still costs the full
					// price.
					if(player.facing == 1)
					{
						player.setFacing(0);
					}else{
						clickParticle = Instantiate(Resources.Load("Prefabs/HitEffect")) as GameObject;
						clickParticle.transform.position = hit.point ;
						pac.setAnimation("attack");
						am.playSound("IndividualPunch");
						player.souls -= ch.chestCost;
						chestAC.setAnimation(chestAnimationController.Animations.hit);
						chestItems = ch.rollForItem();
						// An empty roll shows the no-luck canvas in place of any drops.
						if(chestItems.Count() <= 0)
						{
							am.playSound("InventoryFull");
							Instantiate (Resources.Load ("Prefabs/NoLuckThisTimeCanvas"));

						}
						foreach( int item in chestItems)
						{
							GameObject itemDrop = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/ItemDrop"));
							itemDrop.GetComponent<ItemDrop>().initializeItemDrop(item);
							Rigidbody rb = itemDrop.GetComponent<Rigidbody>();
							rb.AddForce(Vector3.up * 200);
							// forceX is multiplied by -1 against Vector3.left, so values from -160
							// to 59 push a drop up to 160 units left or 59 units right.
							forceX = UnityEngine.Random.RandomRange(-160,60);
							forceZ = UnityEngine.Random.RandomRange(25,30);
							rb.AddForce(Vector3.left * -forceX);
							rb.AddForce(Vector3.forward * -forceZ);
						}

					}
                }
			}
		}
	}
	
	/// <summary>
	/// i toggles the inventory menu, b loads Battle and s only plays the click sound; u loads
	/// Upgrades through GetKey, so it fires on each frame the key is held.
	/// </summary>
	private void hotkeys(){
		
		//hotkeys, possible demand from testers, may need to be deleted
		if(Input.anyKey){
			if(Input.GetKeyDown("i")){
				am.playSound("Click");
				rc.toggleInventoryMenu();
				
			}
			if(Input.GetKeyDown("b")){
				am.playSound("Click");
				Application.LoadLevel("Battle");
			}
			if(Input.GetKey("u")){
				am.playSound("Click");
				Application.LoadLevel("Upgrades");
			}
			if(Input.GetKeyDown("s")){
				am.playSound("Click");

			} 
		}
	}

	
	/// <summary>
	/// Decides whether the drop fits from the free slot count and from how many inventory entries
	/// already share its ID, then adds the item and destroys the drop, or leaves the drop and shows
	/// the full notice.
	/// </summary>
	private void takeItem(GameObject item){

		if (!database) {
			database = GameObject.FindGameObjectWithTag ("Database").GetComponent<ItemDatabase> ();
		}

		ItemDrop itemDrop = item.GetComponent<ItemDrop> ();
		//this is a dumb fix, becuase its a persistent item menu, it gets passed New item potential results
		//hide the menu and its children quickly
		rc.hideInventoryEquip ();
		//show the menu quickly to initialize it so it does not throw null reference
		rc.toggleInventoryMenu ();

		// Counts inventory entries with the drop's ID; the checks below use this as the stack
		// size.
		int stackCount = inv.inventory.Where (l => l.ID == itemDrop.id).Count ();
		isFull = false;
		//junk can still go onto an existing stack when the slots are full
		if (database.items [itemDrop.id].itemType == "Junk") {
			if(inv.checkSlots() <= 0)
			{
				isFull = true;
			}
			if(stackCount >= 1 & stackCount <= 99)
				isFull = false;

		}  
		else
		{
			//if SLOTS are full, deny
			if(inv.checkSlots()  <= 0){
				isFull = true;
			}
		}
		//wrappup
		if(isFull)
		{
			// A drop that does not fit stays in the world, marked not expired so it can be picked
			// up later.
			itemDrop.isExpired = false;
            if (canPlayInventoryFull)
            {
                am.playSound("InventoryFull");
                Instantiate(Resources.Load("Prefabs/InventoryFullCanvas"));
                StartCoroutine(inventoryFullCoolDown(0.2f));
            }
		}
		else
		{

			// A count of 99 or more shows the same full notice, limited by canPlayInventoryFull
			// like the branch above.
			if (stackCount>= 99 && canPlayInventoryFull)
			{
				am.playSound("InventoryFull");
				Instantiate (Resources.Load ("Prefabs/InventoryFullCanvas"));
				StartCoroutine(inventoryFullCoolDown(0.2f));
			}



			//there are slots open and its't valid items
			if(!isFull){
				print ("INVENTORY IS NOT FULL!");
				inv.addItem(itemDrop.id);
				am.playSound("Click");
				Destroy(item);
			}

		}
		// Restores the menu state that the hide and toggle calls above changed.
		rc.toggleInventoryMenu ();
		rc.showInventoryEquip ();
		print ("TEST CODE HERE FOR IS EXPIRED");
	}

    private IEnumerator inventoryFullCoolDown(float delay)
    {

        canPlayInventoryFull = false;
        yield return new WaitForSeconds(delay);
        canPlayInventoryFull  = true;

    }

	private IEnumerator soulPot(GameObject obj){
		yield return new WaitForSeconds(0);
	}
	
}
