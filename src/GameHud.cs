/*
 * Spawns floating text and lifebar prefabs from Resources at world positions; other scripts reach
 * it through the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHud : MonoBehaviour
{
    public static GameHud Instance { get; set; }
	
	private int TotalScore;
	private Text HPText;
	private Text EnemyTitleText;
	private GameObject HP;
    private GameObject child;
    private string currentMission;
 

    void Awake()
    {
        // Each Awake overwrites Instance, so callers reach the GameHud that woke last.
        Instance = this;
    }
    public void TextOnSpot(string name, string text, float speed, Vector3 textPos, bool isCrit)
    {
        GameObject GO = (GameObject)Instantiate(Resources.Load("Prefabs/" + name));
        if (isCrit)
        {
            GO.GetComponent<TextOnSpotScript>().isCrit = true;
        }
        TextOnSpotScript TOS = GO.GetComponent<TextOnSpotScript>();
        TOS.DisplayText = text;
        // Random x offset between -0.75 and 0.5 units, so repeated popups land at different spots.
        float randX = Random.Range(-0.75f, 0.5f);
        // Height above textPos is 3.5, or 1 when currentMission matches the named mission, plus
        // 1.5 for a critical; a critical in that mission sits at 2.5.
        float pos = 3.5f;
        currentMission = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().currentMission;
        if (currentMission == "GrandChase")
        {
            pos = 1;    
        }
        if (isCrit)
        {
            pos += 1.5f;
        }
        GO.transform.position = new Vector3(textPos.x + randX, textPos.y + pos, textPos.z);
    }

    public void LifebarOnSpot(string name, string health, float speed, Vector3 textPos, string position){
        GameObject GO = (GameObject)Instantiate(Resources.Load("Prefabs/" + name));
        // Names each bar after the position string, so each spot's bar has its own name.
        GO.name = "lifebar" + position;
        float pos = 4.5f;
        GO.transform.position = new Vector3(textPos.x, textPos.y + pos, textPos.z);
    }
}
