/*
 * Keeps mission and session state across scenes, and after each scene load sets which parts of the
 * player and its canvas are visible in that scene. Start caches the player, the audio manager,
 * both databases and the wave text once, and OnLevelWasLoaded reuses those cached references,
 * choosing a branch by the loaded scene's name. The Reward scene plays a victory or defeat sound
 * according to isDefeat, and the Battle scene equips the player's weapon art from the item
 * database.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    private Player p;
    /// <summary>
    /// Read when the Reward scene loads to choose the defeat or victory sound.
    /// </summary>
    public bool isDefeat;
    private PlayerAnimationController pac;
    public int currentWave;
    public string currentMission { get; set; }
    public int highestWave;
    private Text wavesRemaining;
    public float xpEarnedInSession;
    public float soulsEarnedInSession;
    public List<int> invEarnedInSession = new List<int>();
    public List<BattleUpgrade> battleUpgrades = new List<BattleUpgrade>();
    public List<ResourceUpgrade> resourceUpgrades = new List<ResourceUpgrade>();
    public UpgradeDatabase ud;
    public List<ExpLevel> expLevels = new List<ExpLevel>();
    public List<string> missionsUnlocked = new List<string>();
    private ItemDatabase idb;
    private AudioManager am;


    void Start()
    {

        // Keeps this object alive when scenes change, so its fields and OnLevelWasLoaded outlast
        // each scene.
        DontDestroyOnLoad(this);
        p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        pac = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAnimationController>();
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        idb = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
        ud = GameObject.FindGameObjectWithTag("UpgradeDatabase").GetComponent<UpgradeDatabase>();
        wavesRemaining = GameObject.FindGameObjectWithTag("WavesRemainText").GetComponent<Text>();
        // The player and its canvas start hidden until a scene that shows them loads.
        p.togglePlayerCanvasVisible(false);
        p.togglePlayerVisible(false);
    }

    void OnLevelWasLoaded()
    {
        // Cleared on every load, before the scene checks run, so no wave text carries over.
        wavesRemaining.text = string.Empty;
       // Scene names not listed below change nothing beyond clearing the wave text.
       if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "MainMenuNewGame" )
        {
            p.togglePlayerCanvasVisible(false);
            p.togglePlayerVisible(false);
        }
       else if (Application.loadedLevelName == "MissionSelection")
        {
            p.togglePlayerLifebar(true);
            p.togglePlayerCanvasVisible(false);
            p.togglePlayerVisible(false);
        }
       else if (Application.loadedLevelName == "Reward")
        {
            p.togglePlayerCanvasVisible(false);
            p.togglePlayerVisible(false);
            if (isDefeat)
            {
                am.playSound("Defeat");
            }
            else if (!isDefeat)
            {
                am.playSound("Victory");
            }
        }
       else if (Application.loadedLevelName == "Upgrades")
        {
            p.togglePlayerCanvasVisible(false);
            p.togglePlayerVisible(false);
        }
       else if (Application.loadedLevelName == "Resources")
        {
            // When facing is 0 the player is turned right and given a looping fists_idle
            // animation; any other facing is left as it is.
            if (p.facing == 0)
            {
                p.setFacingRight();
                pac.isLoop(true);
                pac.setAnimation("fists_idle");
            }
            // Resources shows the XP bar and level but hides the lifebar, soul count and wave
            // display, and empties the player's hands.
            p.togglePlayerLifebar(false);
            p.xpBar.SetActive(true);
            p.playerLevel.SetActive(true);
            p.togglePlayerCanvasVisible(true);
            p.SoulIcon.SetActive(false);
            p.soulsText.enabled = false;
            p.WaveDisplay.SetActive(false);
            p.togglePlayerVisible(true);
            pac.emptyHands();
        }
       else if (Application.loadedLevelName == "Battle" )
        {
            p.togglePlayerLifebar(true);
            p.togglePlayerCanvasVisible(true);
            p.SoulIcon.SetActive(true);
            p.soulsText.enabled = true;
            p.WaveDisplay.SetActive(true);
            p.togglePlayerVisible(true);
            // The weapon's database entry supplies both the default stance, from its
            // equipmentType, and the name passed to setWeapon.
            if (p.hasWeapon)
            {
                
                MonoBehaviour.print("Weapon Equipped Type:" + idb.items[p.weaponSlot.ID].equipmentType);
                p.defaultStance = idb.items[p.weaponSlot.ID].equipmentType;
                pac.setWeapon(idb.items[p.weaponSlot.ID].name, idb.items[p.weaponSlot.ID].name, idb.items[p.weaponSlot.ID].equipmentType);

            }
        }
            
    }

}
