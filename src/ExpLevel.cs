using UnityEngine;

/// <summary>
/// One entry per level, listed in order in GameManager.expLevels.
/// </summary>
[System.Serializable]
// serialized so it shows up in the unity inspector
public class ExpLevel {
	// level is not specified in the variable declarations because 
	// we can find the level programatically later rather than hardcode 1 thru 100
	public int requiredExp; // amount of experience needed to reach desired level
}
