/*
 * Writes one hovered item into both tooltip panels and shows or hides each panel on request. A
 * panel keeps whatever was last written to it, so a panel shown before initializeToolTips runs
 * displays the previous item.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two tooltip panels: ttj for junk, tte for equipment. initializeToolTips fills both with the
/// hovered item; the buttons then show the panel that fits the item's type.
/// </summary>
public class ToolTip_Canvas : MonoBehaviour {

    public GameObject ttj;
    public GameObject tte;

    public Text junkNameText, junkDescriptionText, junkCostText;
    public Image junkIcon;

    public Text equipNameText, equipDescriptionText, equipCostText, equipAttackText, equipDefenseText,
        equipCriticalText, equipHPText, equipTypeText, equipGradeText, equipLevelText;
    public Image equipIcon;

    /// <summary>
    /// Each toggle touches only its own panel, so showing one does not hide the other; the caller
    /// passes false to the other toggle to keep a single tooltip up.
    /// </summary>
    public void toggleToolTipJunk(bool b) {
        ttj.SetActive(b);
    }

    public void toggleToolTipEquip(bool b) {
        tte.SetActive(b);
    }

    public void initializeToolTips(string name, string description, Sprite icon, float cost, float attack,
        float defense, float critical, float hp, string itemType, string equipmentType, string grade, int requiredLevel) {
        junkNameText.text = name;
        junkDescriptionText.text = description;
        junkCostText.text = "Sells for " + cost;
        junkIcon.sprite = icon;

        equipNameText.text = name;
        equipDescriptionText.text = description;
        equipCostText.text = "Sells for " + cost;
        // Floats use their default string form: an attack of 12.5 reads "ATK 12.5" and 10 reads
        // "ATK 10".
        equipAttackText.text = "ATK " + attack;
        equipDefenseText.text = "DEF " + defense;
        equipCriticalText.text = "CRIT " + critical;
        equipHPText.text = "HP " + hp;
        equipTypeText.text = itemType + " (" + equipmentType + ")";
        equipGradeText.text = grade;
        equipLevelText.text = "Level " + requiredLevel;
        equipIcon.sprite = icon;
    }
}
