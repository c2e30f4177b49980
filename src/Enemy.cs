using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
	
	public string title;
	public int level;
	public float xp;
	public float attack;
	public float attackSpeed;
	public float critical;
	public float defense;
	public float health;
	public float dropPercentage;
	public float souls;
	private string position;
	public int numAttacks;
	public List<EnemyDrops> drops = new List<EnemyDrops>();
	GameObject soul;
	GameObject itemDropCanvas = null;
	private GameManager gm;
	Rigidbody rb;
	private Player p;
	private WaveManager wm;
	Animator a;
	string soulsString = "";
	int index = 0;
	int soulCount = 0;
	int soulValue = 0;
	float dropDelay = 0;
	// Use this for initialization
	void Start () {
		p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		wm = GameObject.Find("WaveManager").GetComponent<WaveManager>();
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();

		//assign life bars
		switch(gameObject.name){
			case "enemyL1":
				position = "L1";
				break;
			case "enemyL2":
				position = "L2";
				break;
			case "enemyR1":
				position = "R1";
				break;
			case "enemyR2":
				position = "R2";
				break;
		}
	}
	
	public void clicked(float damage){
		
		// The lifebar object is found by the slot name set in Start; positions outside L1, L2, R1
		// and R2 leave position null.
		GameObject.Find("lifebar"+position).GetComponent<Animator>().SetTrigger("isEnter");
		
		
		health -= damage;
		// XP, wave progress and drops trigger on every click while health is at or below 0.
		if(health <= 0)
		{
			if(p)
			{
				p.incXP(xp);
			}
			wm.enemyDestroyed();
			enemyDrops();
		}
	}
	private void enemyDrops()
	{
		//drop soul items depending on amount of souls
		soulsString = souls.ToString();
		// A souls value below 1 gives digit 0 and drops no soul; a negative souls value gives
		// "-", which int.Parse cannot read.
		soulsString = soulsString.Substring(0,1);
		soulCount = int.Parse(soulsString);
		soulValue = soulCount == 0 ? 0 : (int)souls/soulCount; //the actual value each soul should have!
		for (index = 1;index <= soulCount;index++)
		{
			soul = (GameObject)Instantiate(Resources.Load("Prefabs/Inventory/SoulDrop"));
			// The first souls take one more each for the remainder, so together they hold all souls.
			soul.GetComponent<SoulDrop>().qty = soulValue + (index <= (int)souls % soulCount ? 1 : 0);
			soul.transform.position = new Vector3 (transform.position.x, transform.position.y+2, -1);
			rb = soul.GetComponent<Rigidbody>();
			rb.AddForce(Vector3.up * 100);
			int forceX = UnityEngine.Random.Range(-150,150);
			int forceZ = UnityEngine.Random.Range(0,20);
			rb.AddForce(Vector3.left * forceX);
			rb.AddForce(Vector3.forward * -forceZ);

		}
		
		
		if (drops.Count > 0) {
			for(index = 0;index < drops.Count;index++){
				// The roll is 0 to 100, so dropPerc 100 always drops and dropPerc 0 still drops 1
				// in 101.
				int roll = UnityEngine.Random.Range(0,101);
				if (roll <= drops[index].dropPerc) {
					itemDropCanvas = Instantiate(Resources.Load("Prefabs/ItemDropCanvas")) as GameObject;
					// Staggers each canvas by index times 2, so several drops do not overlap.
					dropDelay = index * 2;
					itemDropCanvas.GetComponentInChildren<ItemDropCanvas>().initialize(dropDelay,drops[index].ID);
					gm.invEarnedInSession.Add(drops[index].ID);



				}
			}
		}
	}
	
}
