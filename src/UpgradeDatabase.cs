using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every resource upgrade that exists, one entry per name and level. Chest takes the cost of each
/// "treasure chest" level from here (buffGeneral2).
/// </summary>
public class UpgradeDatabase : MonoBehaviour {

	public List<ResourceUpgrade> resourceUpgrades = new List<ResourceUpgrade>();
}
