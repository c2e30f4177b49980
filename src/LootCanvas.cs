/*
 * Shows the session's experience, souls and highest wave from GameManager when the canvas starts.
 * takeAll asks every loot button present at that moment to take an item.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootCanvas : MonoBehaviour {

    public Text expEarnedText;
    public Text soulsEarnedText;
    public Text waveNumberText;
    GameManager gm;
    
    void Start () {
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        expEarnedText.text = "Exp earned: " + gm.xpEarnedInSession.ToString();
        soulsEarnedText.text = "Souls earned: " + gm.soulsEarnedInSession.ToString();
        waveNumberText.text = gm.highestWave.ToString();
    }

    void Update () {}

    public void takeAll() {
        GameObject[] itemButtons = GameObject.FindGameObjectsWithTag("LootItemButton");
        foreach(GameObject go in itemButtons) {
            // Each take moves a single unit, so one takeAll turns a stack of 3 into 2.
            go.GetComponent<LootItemButton>().take();
        }
    }
}
