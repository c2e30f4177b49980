using UnityEngine;

/// <summary>
/// Has no behaviour; upgrade input is not handled here.
/// </summary>
public class ClickManager_Upgrades : MonoBehaviour {
    //
    //A class for handling input in the game.  Mouse and Keyboard
    //

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
