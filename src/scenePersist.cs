using UnityEngine;

public class scenePersist : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the whole GameObject, not only this component, across scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
