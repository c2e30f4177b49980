/*
 * Drives a walk-on enemy from its spawn point into an endless attack cycle. initialize places and
 * turns it and starts seeking, and FixedUpdate then moves it toward its waypoint until it arrives.
 * On arrival a coroutine starts: delayedAttack picks an attack and waits the enemy's attack speed,
 * then calls attackPlayer, which plays that attack's animation and starts the next delayedAttack.
 * Stats come from the Enemy component on the same object, and damage goes to the Player found by
 * tag.
 */
using UnityEngine;
using System.Collections;

public class EnemyWalkOn : MonoBehaviour {

    /// <summary>
    /// Hits dealt by the current attack, copied from the numHitsAttack field that matches
    /// attackIndex.
    /// </summary>
    private int numHits;
    public int numHitsAttack1, numHitsAttack2, numHitsAttack3, 
    numHitsAttack4, numHitsAttack5, numHitsAttack6;
    /// <summary>
    /// Attack chosen at the end of the last delayedAttack, from 1 to e.numAttacks; the following
    /// delayedAttack reads it to set the hit count.
    /// </summary>
    private int attackIndex;

    private float damage;
    private bool isCritHit;
    private float rand;
    private Enemy e;
    private AnimationController ac;
    public GameObject wp1;
    private string _position;
    private Vector3 wp1_clean;
    public float moveSpeed;
    private bool isSeeking;
    private BoxCollider bc;
    private Player p;
    
    // Use this for initialization
	void Start () {
        p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        bc= GetComponent<BoxCollider>();
        // The collider stays off while the enemy walks and is switched on only when seek reaches
        // the waypoint.
        bc.enabled = false;
        e = GetComponent<Enemy>();
        ac = GetComponent<AnimationController>();
        ac.setAnimation(AnimationController.Animations.run);
	}
	
    void FixedUpdate()
    {
        if (isSeeking)
        {
            seek();
        }
       
    }

    void seek()
    {
        // Targets the waypoint's x and z at the enemy's own height, so the walk stays level.
        wp1_clean = new Vector3(wp1.transform.position.x, transform.position.y, wp1.transform.position.z);
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the enemy covers moveSpeed
        // units per second.
        transform.position = Vector3.MoveTowards(transform.position, wp1_clean, Time.deltaTime * moveSpeed);
        // Arrival is judged on x alone, within 0.05 units either side of the waypoint.
        if (transform.position.x >= wp1_clean.x-0.05f & transform.position.x <= wp1_clean.x+0.05f)
        {
            ac.setAnimation(AnimationController.Animations.idle);
            isSeeking = false;
            // The first call passes true, so it deals no damage; it only chooses an attack and
            // waits before the first swing.
            StartCoroutine(delayedAttack(e.attackSpeed, true));
            bc.enabled = true;
            // Lowered by 4.5 because LifebarOnSpot raises the bar by 4.5 again, so the bar ends at
            // the enemy's own height.
            Vector3 healthTextPos = new Vector3(transform.position.x, transform.position.y-4.5f, transform.position.z);
            // Shows the same value on both sides of the slash, e.g. a health of 120 shows as
            // 120/120.
            GameHud.Instance.LifebarOnSpot("LifebarOnSpot", e.health + "/" + e.health, 5, healthTextPos, _position);
        }
    }
    public void initialize(GameObject _pos, GameObject _wp1, bool facingLeft, string positionSetting, int sortingLayer)
    {
        // Fetched here as well as in Start so setLayer works when initialize runs before Start.
        ac = GetComponent<AnimationController>();
        ac.setLayer(sortingLayer);
        _position = positionSetting;
        transform.position = _pos.transform.position;
        wp1 = _wp1;
        if (facingLeft)
        {
            // Turns 180 degrees about the vertical axis so the enemy faces left.
            transform.Rotate(Vector3.up * 180f);
        }
        isSeeking = true;
    }
    public void attackPlayer(int _attackIndex)
    { 
        
        // An index outside 1 to 6 leaves the current animation playing.
        switch (_attackIndex)
        {
            case 1:
                ac.setAnimation(AnimationController.Animations.attack1);
                break;
            case 2:
                ac.setAnimation(AnimationController.Animations.attack2);
                break;
            case 3:
                ac.setAnimation(AnimationController.Animations.attack3);
                break;
            case 4:
                ac.setAnimation(AnimationController.Animations.attack4);
                break;
            case 5:
                ac.setAnimation(AnimationController.Animations.attack5);
                break;
            case 6:
                ac.setAnimation(AnimationController.Animations.attack6);
                break;
        }
        // Passing false makes the next delayedAttack deal this attack's hits before it schedules
        // another.
        StartCoroutine(delayedAttack(e.attackSpeed, false));
        
    }
    IEnumerator delayedAttack(float delay, bool isFirst)
    {
        if (!isFirst)
        {
            switch (attackIndex)
            {
                case 1:
                    numHits = numHitsAttack1;
                    break;
                case 2:
                    numHits = numHitsAttack2;
                    break;
                case 3:
                    numHits = numHitsAttack3;
                    break;
                case 4:
                    numHits = numHitsAttack4;
                    break;
                case 5:
                    numHits = numHitsAttack5;
                    break;
                case 6:
                    numHits = numHitsAttack6;
                    break;

            }
            
            // All hits land in this same frame, numbered from 1, before the wait; each rolls its
            // own critical chance.
            for (int i = 1; i <= numHits; ++i)
            {
                damage = e.attack;
                isCritHit = false;
                // The int overload gives 0 to 99, so with e.critical at 20 a hit is critical on 21
                // of the 100 values.
                rand = Random.Range(0, 100);
                if (rand <= e.critical)
                {
                    isCritHit = true;
                }
                p.damage(damage,isCritHit,i);
                
            }
        }
        // The int upper bound is exclusive, so a numAttacks of 3 picks 1, 2 or 3.
        attackIndex = Random.Range(1, e.numAttacks + 1);
        yield return new WaitForSeconds(delay);
        attackPlayer(attackIndex);
    }
}
