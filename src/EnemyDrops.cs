/*
 * Serializable item ID and drop percentage; when an Enemy's health reaches zero, it rolls 0 to 100
 * against dropPerc.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDrops  {
	public int ID;
	public float dropPerc;

}
