/*
 * Plain serializable record of one item's data: types, name, description, icon name, cost, stat
 * buffs, required level and grade.
 */
using UnityEngine;

[System.Serializable]
// serialized so it shows up in the unity inspector
public class Item {
	public int ID;
    public string itemType;
    public string equipmentType;
    public string name;
    public string description;
    public string icon;
    public float cost;
    public float buffAttack;
    public float buffDefense;
    public float buffCritical;
    public float buffHPMax;
    public float buffXPRate;
    public float buffSoulsRate;
    public int requiredLevel;
    public string itemGrade;
}
