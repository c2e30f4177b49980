using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Floating text over a hit: shows DisplayText, larger for a critical hit, and removes itself after
/// lifeTime seconds.
/// </summary>
public class TextOnSpotScript : MonoBehaviour {

	public string DisplayText;
	public bool isCrit;
	public float lifeTime = 1f;
	private Text txt;

	void Start () {
		txt = GetComponent<Text>();
		txt.text = DisplayText;
		if (isCrit) {
			txt.fontSize = txt.fontSize * 3 / 2;
		}
		StartCoroutine(delayedDestroy(lifeTime));
	}

	IEnumerator delayedDestroy(float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
}
