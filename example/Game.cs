// The example host's scenes and prefabs, built in code as Unity would load them from the game's
// scene and prefab files: the names, tags, layers and inspector values the scripts look up, with
// placeholder data and blank art. This file: helpers, MainMenu with the objects that persist,
// MainMenuNewGame, MissionSelection, Upgrades, and the prefabs every scene uses.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>Empties the world, registers every scene and prefab, and loads MainMenu.</summary>
    public static void Start(int? seed = null)
    {
        // The order is reset, then register, then load. Every scene and prefab is known before
        // MainMenu is built, and the registered names are the ones LoadScene and SceneLoader must
        // use. MainMenuNewGame maps to PressAnyKey alone, so it builds only the title and loader,
        // without the objects MainMenu adds.
        Host.Reset(seed);
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("MainMenuNewGame", PressAnyKey);
        Host.RegisterScene("MissionSelection", MissionSelection);
        Host.RegisterScene("Upgrades", Upgrades);
        Host.RegisterScene("Battle", Battle);
        Host.RegisterScene("Resources", ResourcesScene);
        Host.RegisterScene("Reward", Reward);
        RegisterCommonPrefabs();
        RegisterBattlePrefabs();
        RegisterInventoryPrefabs();
        Host.LoadScene("MainMenu");
    }

    // ---- Helpers
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        // The tag is set before parenting. The position is assigned after parenting through
        // transform.position, which is a world position, so x, y and z are world coordinates, not
        // offsets from the parent.
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        // The setter runs as soon as the component is added, before Add returns, so every
        // inspector value is in place before the builder goes on.
        if (set != null) set(c);
        return c;
    }

    static Text Label(string name, GameObject parent, string text = "", string tag = null)
    {
        // A null parent makes a root object. The text defaults to the empty string.
        return Add<Text>(Obj(name, parent, tag: tag), t => t.text = text);
    }

    static Image Picture(string name, GameObject parent, string sprite = null, string tag = null)
    {
        // A null path leaves the sprite null without calling Resources.Load.
        return Add<Image>(Obj(name, parent, tag: tag), i => i.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite));
    }

    static void Box(GameObject go, float cx, float cy, float sx, float sy, float sz = 1)
    {
        // The collider's centre is always at z 0, and depth defaults to 1, so callers give only
        // the 2D extent.
        Add<BoxCollider>(go, b => { b.center = new Vector3(cx, cy, 0); b.size = new Vector3(sx, sy, sz); });
    }

    /// <summary>Screen points are offsets from the camera; x and y here are its world position.</summary>
    static GameObject MainCamera(float x, float y)
    {
        // z -10 puts the camera in front of everything built at z 0. Battle clamps its camera to
        // the same depth.
        GameObject cam = Obj("Main Camera", x: x, y: y, z: -10, tag: "MainCamera");
        Add<Camera>(cam);
        return cam;
    }

    /// <summary>
    /// The clip carries only a name and a length, with no sample data.
    /// </summary>
    static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

    /// <summary>The floor that drops land on: its own layer, as drops ignore collisions on layer 0.</summary>
    static void Floor(string name)
    {
        // y -0.5 with a box height of 1 puts the top face at y 0. Width 100 spans x -50 to 50, and
        // depth 4 spans z -2 to 2.
        GameObject floor = Obj(name, y: -0.5f);
        // Layer 8 keeps the floor off layer 0, the layer the summary above says drops ignore.
        floor.layer = 8;
        Box(floor, 0, 0, 100, 1, 4);
    }

    // ---- MainMenu: everything that persists, then the press-any-key screen.
    static void MainMenu()
    {
        GameObject audioManager = Obj("AudioManager", tag: "AudioManager");
        // The 21 sources are added in array order, so each name's index is its position among this
        // object's AudioSources. Moving a name changes which source carries it, and unnamed slots
        // get Unused<i>.
        string[] sounds = new string[21];
        for (int i = 0; i < sounds.Length; i++) sounds[i] = "Unused" + i;
        sounds[5] = "Click"; sounds[6] = "BossSiren"; sounds[7] = "LevelUp"; sounds[11] = "Death";
        sounds[12] = "InventoryFull"; sounds[13] = "UpgradePurchased"; sounds[14] = "Defeat";
        sounds[15] = "Victory"; sounds[19] = "NewWave"; sounds[20] = "Equip";
        // Each iteration's sound is captured separately, so every source gets its own clip.
        foreach (string sound in sounds) Add<AudioSource>(audioManager, a => a.clip = Clip(sound, 1));
        Add<AudioManager>(audioManager, a => { a.soundLevel = 0.7f; a.musicLevel = 1; });

        GameObject music = Obj("BackgroundAudio");
        // Five music tracks, each 90 long, in this order on BackgroundAudio.
        foreach (string track in new[] { "FightClub1", "FightClub2", "Resources1", "GrandChase1", "Resources2" })
            Add<AudioSource>(music, a => a.clip = Clip(track, 90));
        Add<BackgroundAudio>(music);

        // The Player must exist before Battle, whose camera finds it by name.
        PlayerWithHud();

        Add<ItemDatabase>(Obj("Item Database", tag: "Item Database"), d => { d.items = PlaceholderItems(); d.showEditingTools = true; });

        GameObject upgrades = Obj("UpgradeDatabase", tag: "UpgradeDatabase");
        Add<scenePersist>(upgrades);
        // Two levels of the same upgrade: level 1 costs 100 with buffs 1 and 10, and level 2 costs
        // 300 with buffs 2 and 20.
        Add<UpgradeDatabase>(upgrades, u => u.resourceUpgrades = new List<ResourceUpgrade> {
            new ResourceUpgrade { name = "treasure chest", level = 1, cost = 100, buffGeneral = 1, buffGeneral2 = 10 },
            new ResourceUpgrade { name = "treasure chest", level = 2, cost = 300, buffGeneral = 2, buffGeneral2 = 20 },
        });

        Add<Inventory>(Obj("Inventory", tag: "Inventory"));

        GameObject gameManager = Obj("GameManager", tag: "GameManager");
        Add<GameManager>(gameManager, g => {
            // Eleven entries, indexed by level 0 to 10, with requiredExp = level * 20: 0, 20, …
            // 200. Entry 1's 20 equals the XPMax that PlayerWithHud starts with, and levelCap 10
            // is the last index.
            for (int level = 0; level <= 10; level++) g.expLevels.Add(new ExpLevel { requiredExp = level * 20 });
            // Only FightClub and StreetRiot start unlocked, although MissionSelection builds a
            // GrandChase button too.
            g.missionsUnlocked.AddRange(new[] { "FightClub", "StreetRiot" });
        });
        Add<_GameSaveLoad>(gameManager);

        // Finishing with PressAnyKey makes MainMenu show the same title and loader as
        // MainMenuNewGame.
        PressAnyKey();
    }

    /// <summary>A few items of each type; ID equals the index. Listed unsorted, as items get added.</summary>
    static List<Item> PlaceholderItems()
    {
        // The equipmentType strings pistol, swords and shotgun are also stance names in
        // Skeletons.Player. Drop tables elsewhere refer to IDs 0 to 8.
        return new List<Item> {
            new Item { ID = 0, itemType = "Junk", name = "Bottle Cap", icon = "BottleCap", description = "Worth a little.", cost = 2, itemGrade = "Common" },
            new Item { ID = 1, itemType = "Weapon", equipmentType = "pistol", name = "Pistol", icon = "Pistol", description = "Six shots.", cost = 40, buffAttack = 6, requiredLevel = 1, itemGrade = "Common" },
            new Item { ID = 2, itemType = "Armor", equipmentType = "armor", name = "Leather Jacket", icon = "LeatherJacket", description = "Scuffed.", cost = 30, buffDefense = 3, requiredLevel = 1, itemGrade = "Common" },
            new Item { ID = 3, itemType = "Junk", name = "Rusty Nail", icon = "RustyNail", description = "Bent.", cost = 1, itemGrade = "Common" },
            new Item { ID = 4, itemType = "Necklace", equipmentType = "necklace", name = "Lucky Chain", icon = "LuckyChain", description = "Shiny.", cost = 25, buffCritical = 5, requiredLevel = 1, itemGrade = "Rare" },
            new Item { ID = 5, itemType = "Potion", equipmentType = "potion", name = "Red Potion", icon = "RedPotion", description = "Bubbly.", cost = 15, buffHPMax = 20, requiredLevel = 1, itemGrade = "Common" },
            new Item { ID = 6, itemType = "Weapon", equipmentType = "swords", name = "Katana", icon = "Katana", description = "Sharp.", cost = 80, buffAttack = 12, requiredLevel = 5, itemGrade = "Epic" },
            new Item { ID = 7, itemType = "Weapon", equipmentType = "shotgun", name = "Shotgun", icon = "Shotgun", description = "Loud.", cost = 60, buffAttack = 9, requiredLevel = 1, itemGrade = "Rare" },
            new Item { ID = 8, itemType = "Weapon", equipmentType = "pistol", name = "Alien Gun", icon = "AlienGun", description = "Hums.", cost = 90, buffAttack = 10, requiredLevel = 1, itemGrade = "Epic" },
        };
    }

    /// <summary>The hero: skeleton, weapon base, gun particles and the HUD canvas, with starting stats.</summary>
    static void PlayerWithHud()
    {
        GameObject player = Obj("Player", tag: "Player");
        // The skeleton starts on fists_idle, which Skeletons.Player builds for the fists stance,
        // and it loops.
        SkeletonAnimation skin = Add<SkeletonAnimation>(player, s => { s.skeletonData = Skeletons.Player(); s.loop = true; s.AnimationName = "fists_idle"; });
        GameObject playerBase = Obj("PlayerBase", player, tag: "PlayerBase");
        Add<SpriteAttacher>(playerBase);
        Add<SpriteAttacher>(playerBase);
        ParticleSystem[] gp = new ParticleSystem[5];
        // The particle children are named gp1 to gp5 and handed to the Player in the same order.
        for (int i = 0; i < gp.Length; i++) gp[i] = Add<ParticleSystem>(Obj("gp" + (i + 1), player));

        // The whole HUD hangs under this Canvas. The screen listing hides every object below a
        // disabled Canvas, so toggling this one component hides or shows the full HUD.
        GameObject canvas = Obj("PlayerCanvas", player, tag: "PlayerCanvas");
        Add<Canvas>(canvas);
        GameObject hpBar = Obj("HPBar", canvas);
        Image hpFill = Picture("HPFill", hpBar, "HUD/HPBar");
        Text hpText = Label("HPText", hpBar);
        GameObject xpBar = Obj("XPBar", canvas);
        Image xpFill = Picture("XPFill", xpBar, "HUD/XPBar");
        GameObject level = Obj("PlayerLevel", canvas);
        Text levelText = Label("LevelText", level);
        GameObject soulIcon = Picture("SoulIcon", canvas, "HUD/SoulIcon").gameObject;
        Text soulsText = Label("SoulsText", canvas);
        GameObject waveDisplay = Obj("WaveDisplay", canvas);
        // The WAVE label is kept as a GameObject for the Player's waveText. The remaining-waves
        // label next to it is found only by its tag.
        GameObject waveLabel = Label("WaveLabel", waveDisplay, "WAVE").gameObject;
        Label("WavesRemainText", waveDisplay, tag: "WavesRemainText");
        Animator hearts = Add<Animator>(Obj("Hearts", canvas));

        Add<Player>(player, p => {
            p.gp1 = gp[0]; p.gp2 = gp[1]; p.gp3 = gp[2]; p.gp4 = gp[3]; p.gp5 = gp[4];
            p.hpBar = hpBar; p.xpBar = xpBar; p.playerLevel = level; p.waveText = waveLabel;
            p.SoulIcon = soulIcon; p.WaveDisplay = waveDisplay; p.SoulsText = soulsText; p.heartsHitAnim = hearts;
            p.lifebarImage = hpFill; p.xpbarImage = xpFill; p.HPText = hpText; p.levelText = levelText; p.soulsText = soulsText;
            // The hidden position puts the player 100 units below the visible one at the origin.
            p.playerPosition = new Vector3(0, 0, 0); p.playerHiddenPosition = new Vector3(0, -100, 0);
            // defaultStance fists matches the prefix of the starting animation fists_idle.
            p.defaultStance = "fists"; p.facing = 1;
            p.baseAttack = 10; p.baseDefense = 2; p.baseCritical = 10; p.baseHPMax = 100;
            p.baseXPRate = 1; p.baseSoulsRate = 1; p.magnetPower = 2; p.soulsMax = 100000;
            // The player starts at level 1 of a cap of 10, with XPMax 20 and chestLevel 2.
            p.xpLevel = 1; p.levelCap = 10; p.XPMax = 20; p.slotsAvailable = 6; p.chestLevel = 2;
        });
        // Both controllers share the same SkeletonAnimation instance created above.
        Add<PlayerAnimationController>(player, pac => { pac.skeletonAnimation = skin; pac.playerBase = playerBase; });
        Add<PlayerWalkOn>(player, w => w.skeletonAnim = skin);
    }

    /// <summary>MainMenuNewGame, and the end of MainMenu: any key goes to Resources.</summary>
    static void PressAnyKey()
    {
        Label("Title", null, "Press any key");
        // isPressAnyKey makes this loader react to any key, and anyKeyScene names where it goes.
        Add<SceneLoader>(Obj("SceneLoader"), s => { s.isPressAnyKey = true; s.anyKeyScene = "Resources"; });
    }

    // ---- MissionSelection: three missions ten units apart, panned by the scrollbar.
    static void MissionSelection()
    {
        MainCamera(0, 0);
        // The camera origin shares the camera's z of -10.
        GameObject origin = Obj("CameraOrigin", z: -10);
        string[] missions = { "FightClub", "GrandChase", "StreetRiot" };
        for (int i = 0; i < missions.Length; i++)
        {
            string mission = missions[i];
            // The buttons sit at x 0, 10 and 20. Each is tagged with its mission name and has a 6
            // by 4 collider centred on it.
            GameObject button = Obj(mission, x: i * 10, tag: mission);
            Box(button, 0, 0, 6, 4);
            Add<SpriteRenderer>(button);
            GameObject title = Label(mission + "Title", button, mission).gameObject;
            GameObject waves = Label(mission + "Waves", button, "20 waves").gameObject;
            Add<missionSelectionButton>(button, b => { b.name = mission; b.txt1 = title; b.txt2 = waves; });
        }
        Add<ClickManager_MissionSelection>(Obj("ClickManager"));
        GameObject bar = Obj("Scrollbar");
        Scrollbar scrollbar = Add<Scrollbar>(bar);
        // worldSpace0 0 and worldSpace1 20 match the x of the first and last buttons.
        MissionSelectionScrollbar pan = Add<MissionSelectionScrollbar>(bar, s => { s.worldSpace0 = 0; s.worldSpace1 = 20; s.origin = origin; });
        // The bar's callback is barMoved. The set command assigns the value and then calls
        // onValueChanged, which pans through this method.
        scrollbar.onValueChanged = pan.barMoved;
        Add<SceneLoader>(Obj("SceneLoader"));
    }

    static void Upgrades()
    {
        Label("Title", null, "Upgrades");
        Add<ClickManager_Upgrades>(Obj("ClickManager"));
        Add<SceneLoader>(Obj("SceneLoader"));
    }

    // ---- Prefabs every scene uses
    static void RegisterCommonPrefabs()
    {
        // The fade image is a child named Fade whose sprite shares the prefab's path.
        Host.RegisterPrefab("Prefabs/BlackScreen", go => Picture("Fade", go, "Prefabs/BlackScreen"));
        string[] oneShots = { "Punch", "Punch2", "Punch3", "Punch4", "Kick", "Gun", "AlienGun", "Soul", "Sword1", "Sword2", "Sword3", "Shotgun" };
        foreach (string sound in oneShots)
            Host.RegisterPrefab("Prefabs/IndividualAudio/" + sound + "Audio", go => OneShot(go, sound));
        Host.RegisterPrefab("Prefabs/IndividualAudio/SellItem", go => OneShot(go, "SellItem"));
    }

    /// <summary>A sound of its own: plays on awake at the sound level, removed by its timer.</summary>
    static void OneShot(GameObject go, string sound)
    {
        Add<AudioSource>(go, a => { a.clip = Clip(sound, 1); a.playOnAwake = true; });
        Add<individualAudio>(go, i => i.isSound = true);
        // The timer of 1 equals the clip length that Clip is given, so the object goes once its
        // sound has had time to play.
        Add<Destroy>(go, d => d.destroyTimer = 1);
    }
}
