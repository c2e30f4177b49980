/*
 * Displays the health of one enemy. Start binds the enemy by this bar's own object name and
 * records its health as the maximum. Update then writes the "current/max" text and fill each
 * frame, and the bar destroys itself when health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lifebar : MonoBehaviour {

    public Text HPText;
    float HPMax;
    public Text EnemyTitleText;
    public GameObject Hp;
    public Enemy e;
    GameObject child;
    Image lifebarImage;
    float lifePerc; //0-1

    void Start () {
        //find e
        switch (name) {
            case "lifebarL1":
                e = GameObject.Find("enemyL1").GetComponent<Enemy>();
                break;
            case "lifebarL2":
                e = GameObject.Find("enemyL2").GetComponent<Enemy>();
                break;
            case "lifebarR1":
                e = GameObject.Find("enemyR1").GetComponent<Enemy>();
                break;
            case "lifebarR2":
                e = GameObject.Find("enemyR2").GetComponent<Enemy>();
                break;
        }

        

        //setting up the text and the max HP for the lifebar
        EnemyTitleText.text = e.title;
        // The maximum is the health the enemy has at Start, so later fills are relative to that
        // value.
        HPMax = e.health;

        //image for the lifebar piece
        lifebarImage = Hp.GetComponent<Image>();
	}

    void Update() {
        // Once the enemy object is destroyed, Unity's null check fails and the bar stops updating.
        if (e) {
            HPText.text = e.health.ToString() + "/" + HPMax.ToString();

            //calculate how big this should look
            lifePerc = e.health / HPMax;
            lifebarImage.fillAmount = lifePerc;

            if (e.health <= 0){
                Destroy(gameObject);
            }
        }
    }
}
