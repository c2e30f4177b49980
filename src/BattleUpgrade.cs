/*
 * Serializable record pairing an upgrade name and level with a cost and six buff values.
 */
using UnityEngine;

[System.Serializable]
public class BattleUpgrade  {

	public string name;
	public int level;
	public float cost;
	public float buffAttack;
	public float buffDefense;
	public float buffCritical;
	public float buffHPMax;
	public float buffXPRate;
    public float buffSoulsRate;




}
