/*
 * Serializable pair of item ID and drop chance read by Chest.rollForItem.
 */
using UnityEngine;

[System.Serializable]
public class ChestDrop  {
	public int itemID;
	public float dropChance;

}
