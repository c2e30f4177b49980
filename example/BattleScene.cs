// The example host's Battle scene and the prefabs it loads: the camera that follows the player, the
// wave manager with its environments, entry points and waypoints, the floor, the wave texts, and one
// placeholder recipe for every enemy that WaveManager names.
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Each name becomes the prefab path Prefabs/Enemies/&lt;name&gt; in RegisterBattlePrefabs.
    /// Every one is built by the same Enemy recipe, with the name as its title, so adding a name
    /// here is enough to make another enemy path loadable.
    /// </summary>
    public static readonly string[] EnemyNames = {
        "StreetThug", "EducatedHooligan", "BabyFace", "PoliceConstable", "GadgetInspector", "RedJohn",
        "TroubleMaker", "WhiteBelt", "BlackBelt", "AntiHero", "GateCrasher", "Agent0", "SilentKiller",
        "SuperAgent", "AgentAnatak", "ProjectNimrod", "AgentHyde", "AgentEratak", "HeadHunter", "Hitman",
        "TR-8R", "YoungRioter", "FootballHooligan", "UncleJarvis", "MaskedHooligan", "AngryFeminist",
        "InternetTroll", "EliteOfficer", "RiotPolice", "SniperOfficer", "AllegedlyGator", "Mystery",
    };

    static void Battle()
    {
        GameObject cam = MainCamera(0, 0);
        // All three vectors keep z at -10, the camera's own depth. min and max span x from -2 to 2
        // and y from 0 to 8.
        Add<ConstrainedCamera>(cam, c => {
            // The target is looked up by name, so the Player that PlayerWithHud builds in MainMenu
            // must still exist when Battle loads. Otherwise Find gives null.
            c.target = GameObject.Find("Player").transform;
            c.offset = new Vector3(0, 0, -10);
            c.min = new Vector3(-2, 0, -10);
            c.max = new Vector3(2, 8, -10);
        });
        Floor("Plane");
        // WaveText is tagged so scripts can find it by tag. The two labels after it are root
        // objects with empty text.
        GameObject waveText = Obj("WaveText", tag: "WaveText");
        Add<Text>(waveText);
        Add<Animator>(waveText);
        Label("WaveBossText", null);
        Label("WaveNumberText", null);

        GameObject manager = Obj("WaveManager");
        GameObject[] environments = new GameObject[3];
        string[] names = { "envFightClub", "envRiot", "envBus" };
        // Index i links each name, its sprite path Environments/<name> and the WaveManager field
        // it is handed below (0, 1, 2 in name order). Every environment starts inactive.
        for (int i = 0; i < 3; i++)
        {
            environments[i] = Picture(names[i], manager, "Environments/" + names[i]).gameObject;
            environments[i].SetActive(false);
        }
        Add<WaveManager>(manager, w => {
            w.envFightClub = environments[0]; w.envRiot = environments[1]; w.envBus = environments[2];
            // Entry points sit at x -12 and -13.5 on the left and 12 and 13.5 on the right.
            // Waypoints sit at ±3 and ±5.5, all at y 0.
            w.epL1 = Obj("epL1", manager, -12); w.epL2 = Obj("epL2", manager, -13.5f);
            w.epR1 = Obj("epR1", manager, 12); w.epR2 = Obj("epR2", manager, 13.5f);
            w.wpL1 = Obj("wpL1", manager, -3); w.wpL2 = Obj("wpL2", manager, -5.5f);
            w.wpR1 = Obj("wpR1", manager, 3); w.wpR2 = Obj("wpR2", manager, 5.5f);
        });
        Add<GameHud>(Obj("GameHud"));
        GameObject canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        Add<ClickManager_Battle>(canvas);
        Add<SceneLoader>(Obj("SceneLoader"));
    }

    static void RegisterBattlePrefabs()
    {
        // Each foreach pass has its own name variable, so every registered lambda builds its enemy
        // with its own title, not the last one's.
        foreach (string name in EnemyNames)
            Host.RegisterPrefab("Prefabs/Enemies/" + name, go => Enemy(go, name));
        Host.RegisterPrefab("Prefabs/LifebarOnSpot", go => {
            Add<Animator>(go);
            GameObject hp = Picture("Hp", go, "HUD/EnemyHPBar").gameObject;
            Add<Lifebar>(go, l => { l.Hp = hp; l.HPText = Label("HPText", go); l.EnemyTitleText = Label("EnemyTitleText", go); });
        });
        foreach (string text in new[] { "TextOnSpot", "TextOnSpot_Red", "TextOnSpot_Green", "TextOnSpot_Yellow", "TextOnSpot_Blue", "TextOnSpot_White" })
            Host.RegisterPrefab("Prefabs/" + text, go => { Add<Text>(go); Add<TextOnSpotScript>(go); });
        // These builders add nothing, so the prefabs get no components from this code.
        foreach (string art in new[] { "HitEffect", "DeathParticles", "BossWarningCanvas", "LevelUpCanvas", "NearDeathCanvas" })
            Host.RegisterPrefab("Prefabs/" + art, go => { });
        // The drop starts at (5, 4, -1), the same x as the Resources pot, with a 0.5 cube collider
        // and a Rigidbody.
        Host.RegisterPrefab("Prefabs/Inventory/SoulDrop", go => {
            go.tag = "SoulDrop";
            go.transform.position = new Vector3(5, 4, -1);
            Box(go, 0, 0, 0.5f, 0.5f, 0.5f);
            Add<SpriteRenderer>(go, s => s.sprite = Resources.Load<Sprite>("Prefabs/Inventory/Soul"));
            Add<Rigidbody>(go);
            Add<SoulDrop>(go);
        });
        Host.RegisterPrefab("Prefabs/ItemDropCanvas", go => {
            // The Animator and ItemDropCanvas go on the child panel, not on the prefab root.
            GameObject panel = Obj("ItemDropPanel", go);
            Add<Animator>(panel);
            Add<ItemDropCanvas>(panel, c => { c.itemIcon = Picture("ItemIcon", panel); c.itemTitle = Label("ItemTitle", panel); });
        });
    }

    /// <summary>One recipe for every enemy: two hits to beat, one or two hits a swing, a few drops.</summary>
    static void Enemy(GameObject go, string title)
    {
        go.tag = "Enemy";
        // The box is centred one unit up with height 2, so it spans y 0 to 2 and its bottom meets
        // the floor top at y 0.
        Box(go, 0, 1, 2, 2);
        Add<MeshRenderer>(Obj("Mesh", go));
        SkeletonAnimation skin = Add<SkeletonAnimation>(go, s => { s.skeletonData = Skeletons.Enemy(); s.loop = true; });
        Add<Enemy>(go, e => {
            e.title = title; e.level = 1; e.xp = 10; e.attack = 12; e.attackSpeed = 2; e.critical = 10;
            e.defense = 0; e.health = 15; e.souls = 30; e.numAttacks = 2;
            // Drop IDs index PlaceholderItems: 0 is the Bottle Cap at 50, and 2 is the Leather
            // Jacket at 20.
            e.drops.Add(new EnemyDrops { ID = 0, dropPerc = 50 });
            e.drops.Add(new EnemyDrops { ID = 2, dropPerc = 20 });
        });
        Add<EnemyWalkOn>(go, w => { w.numHitsAttack1 = 1; w.numHitsAttack2 = 2; w.moveSpeed = 8; });
        Add<AnimationController>(go, a => a.skeletonAnimation = skin);
    }
}
