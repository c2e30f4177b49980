/*
 * Chest shop panel: it tracks which chest level the player has selected, shows that level's price
 * from the upgrade database, and rolls that level's drop table when ClickManager_Resources opens a
 * chest. selectedLevel is read from the Player in Start and written back on every arrow press, so
 * the choice persists. arrowPressed keeps the level between 0 and the player's chestLevel. Levels
 * 0 to 4 each have their own list of ChestDrop entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Chest : MonoBehaviour {

	private Player p;
	private GameManager gm;
	private UpgradeDatabase ud;
	public float defaultChestCost;
	public int selectedLevel;
	public Text chestLevelText;
	public float chestCost;
	public Text chestCostText;

	public List<ChestDrop> level0Items;
	public List<ChestDrop> level1Items;
	public List<ChestDrop> level2Items;
	public List<ChestDrop> level3Items;
	public List<ChestDrop> level4Items;

    private AudioManager am;

	// Use this for initialization
	void Start () {
		am 	= GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager> ();
		ud 	= GameObject.FindGameObjectWithTag("UpgradeDatabase").GetComponent<UpgradeDatabase> ();
		p 	= GameObject.FindGameObjectWithTag("Player").GetComponent<Player> ();
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		selectedLevel = p.selectedLevel;
		setUI ();
	}

	void setUI(){
		chestCost = defaultChestCost;
		// Starts from defaultChestCost and takes buffGeneral2 from the "treasure chest" upgrade
		// whose level matches selectedLevel; a matched price of 0, or level 0, falls back to the
		// default. With selectedLevel 2 and a matching entry of 500, the cost shown is 500.
		foreach(ResourceUpgrade ru in ud.resourceUpgrades){


			if(ru.name == "treasure chest" & ru.level == selectedLevel){

				chestCost = ru.buffGeneral2;

				
				
			}

			//set chest prices for default level 0 and non updated levels as well
			if(chestCost == 0){
				chestCost = defaultChestCost;
			}
			if(selectedLevel == 0)
			{
				chestCost = defaultChestCost;

			}
			
			
		}
        chestCostText.text = chestCost.ToString();
        chestLevelText.text = selectedLevel.ToString();

    }


	public void arrowPressed(int i){
		am.playSound ("Click");
		selectedLevel += i;

		if (selectedLevel <= -1) {
			selectedLevel = 0;
		}
		//if the sel level is higher than chest level, runs out of bounds errors 
		if(selectedLevel > p.chestLevel){
			selectedLevel = p.chestLevel;
		}
		// Writing back to the Player keeps the chosen level when this panel is rebuilt.
		p.selectedLevel = selectedLevel;

		setUI ();
	
	}
	//roll for an item in a given selection
	public List<int> rollForItem(){
		//compare the rand int to the dropChance
		List<int>chestItems = new List<int>();
		// Each entry in the level's list rolls independently, so one chest can give several items
		// or none; levels 5 to 10 return an empty list.
		switch(selectedLevel){
		case 0: foreach(ChestDrop c in level0Items)
			{
				// The int overload returns 0 to 99 and a roll equal to dropChance still wins, so a
				// dropChance of 25 succeeds on 26 of 100 rolls.
				float rand = Random.Range(0,100);
				if(rand <= c.dropChance)
				{
					chestItems.Add(c.itemID);
				}
				else
				{

				}
				
			}
			break;
		case 1: foreach(ChestDrop c in level1Items)
			{
				float rand = Random.Range(0,100);
				if(rand <= c.dropChance)
				{
					chestItems.Add(c.itemID);
				}
				else
				{
					
				}
				
			}

			break;
		case 2: foreach(ChestDrop c in level2Items)
			{
				float rand = Random.Range(0,100);
				if(rand <= c.dropChance)
				{
					chestItems.Add(c.itemID);
				}
				else
				{
					
				}
				
			}

			break;
		case 3: foreach(ChestDrop c in level3Items)
			{
				float rand = Random.Range(0,100);
				print (
					"RAND=" 
					+ rand + " " + 
				    "DROP CHANCE:" 
					+ c.dropChance); 
				if(rand <= c.dropChance)
				{
					chestItems.Add(c.itemID);
					print ("Won item:" + c.itemID);
				}
				else
				{
					
				}
				
			}
			break;
		case 4: foreach(ChestDrop c in level4Items)
			{
				float rand = Random.Range(0,100);
				if(rand <= c.dropChance)
				{
					chestItems.Add(c.itemID);
				}
				else
				{
					
				}
				
			}
			break;
		case 5:
			break;
		case 6: 
			break;
		case 7: 
			break;
		case 8:
			break;
		case 9: 
			break;
		case 10: 
			break;
		}
		return chestItems;
	}
}
