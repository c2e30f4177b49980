// The example host's Resources and Reward scenes and the inventory prefabs: the tooltips, the
// inventory and equipment menus that ResourceCanvas opens and closes, the pot and the chest with
// its drop tables, the loot list, and the settings canvas.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Tooltips, the inventory menu (InventoryBody and its numbered slots), the equipment menu (stat
    /// texts and icons) and ResourceCanvas, in an order in which InventoryMenu rebuilds the item
    /// buttons before ResourceCanvas closes the menus.
    /// </summary>
    static ResourceCanvas Menus()
    {
        GameObject tips = Obj("ToolTipCanvas", tag: "ToolTipCanvas");
        GameObject junk = Obj("JunkToolTip", tips), equip = Obj("EquipToolTip", tips);
        // The tooltip references are wired while both children are still active. Both are
        // deactivated just after.
        Add<ToolTip_Canvas>(tips, t => {
            t.ttj = junk; t.tte = equip;
            t.junkNameText = Label("JunkName", junk); t.junkDescriptionText = Label("JunkDescription", junk);
            t.junkCostText = Label("JunkCost", junk); t.junkIcon = Picture("JunkIcon", junk);
            t.equipNameText = Label("EquipName", equip); t.equipDescriptionText = Label("EquipDescription", equip);
            t.equipCostText = Label("EquipCost", equip); t.equipAttackText = Label("EquipAttack", equip);
            t.equipDefenseText = Label("EquipDefense", equip); t.equipCriticalText = Label("EquipCritical", equip);
            t.equipHPText = Label("EquipHP", equip); t.equipTypeText = Label("EquipType", equip);
            t.equipGradeText = Label("EquipGrade", equip); t.equipLevelText = Label("EquipLevel", equip);
            t.equipIcon = Picture("EquipIcon", equip);
        });
        junk.SetActive(false);
        equip.SetActive(false);

        GameObject inventoryMenu = Obj("InventoryMenu");
        // InventoryMenu sits on the tagged InventoryBody child. The eight slots are its siblings
        // under InventoryMenu.
        Add<InventoryMenu>(Obj("InventoryBody", inventoryMenu, tag: "InventoryBody"));
        for (int n = 1; n <= 8; n++)
        {
            int number = n;
            // Slots are numbered 1 to 8, the same number as in their names ItemSlot1 to ItemSlot8.
            Add<ItemSlot>(Picture("ItemSlot" + n, inventoryMenu).gameObject, s => s.slotNumber = number);
        }

        GameObject equipmentMenu = Obj("EquipmentMenu");
        // The stat labels have no fields pointing to them and are found by tag.
        Label("AttackText", equipmentMenu, tag: "AttackText");
        Label("DefenseText", equipmentMenu, tag: "DefenseText");
        Label("CriticalText", equipmentMenu, tag: "CriticalText");
        EquipmentIcon("WeaponIcon", equipmentMenu, EquipmentIconButton.equipmentType.weapon);
        EquipmentIcon("ArmorIcon", equipmentMenu, EquipmentIconButton.equipmentType.armor);
        EquipmentIcon("NecklaceIcon", equipmentMenu, EquipmentIconButton.equipmentType.necklace);
        EquipmentIcon("PotionIcon", equipmentMenu, EquipmentIconButton.equipmentType.potion);

        // A root label, outside both menus, found by its tag.
        Label("SoulsTextResources", null, tag: "SoulsTextResources");
        // The returned ResourceCanvas carries both menu roots, which the callers read back from
        // it.
        return Add<ResourceCanvas>(Obj("ResourceCanvas", tag: "ResourceCanvas"), r => { r.inventoryMenu = inventoryMenu; r.equipmentMenu = equipmentMenu; });
    }

    static void EquipmentIcon(string name, GameObject menu, EquipmentIconButton.equipmentType type)
    {
        // Each icon is tagged with its own name, starts on the Prefabs/Inventory/Empty sprite and
        // records which equipment type it shows.
        Add<EquipmentIconButton>(Picture(name, menu, "Prefabs/Inventory/Empty", name).gameObject, b => b.et = type);
    }

    // ---- Resources: the player between the chest (left) and the soul pot (right).
    static void ResourcesScene()
    {
        MainCamera(0, 0);
        ResourceCanvas menus = Menus();
        // The pot sits at x 5 with a 3 by 4 box centred two units up, spanning y 0 to 4. The floor
        // built below has its top at y 0, so the pot stands on it.
        GameObject pot = Obj("Pot", x: 5, tag: "Pot");
        Box(pot, 0, 2, 3, 4);
        // Prop gives a skeleton with the single animation named, so AnimationName must equal the
        // string passed to Prop.
        SkeletonAnimation potSkin = Add<SkeletonAnimation>(pot, s => { s.skeletonData = Skeletons.Prop("4"); s.loop = true; s.AnimationName = "4"; });
        Add<PotAnimationController>(pot, p => p.skeletonAnimation = potSkin);

        // The chest mirrors the pot at x -5. Its 3 by 2 box centred one unit up spans y 0 to 2.
        GameObject chest = Obj("Chest", x: -5, tag: "Chest");
        Box(chest, 0, 1, 3, 2);
        SkeletonAnimation chestSkin = Add<SkeletonAnimation>(chest, s => { s.skeletonData = Skeletons.Prop("1"); s.loop = true; s.AnimationName = "1"; });
        Add<chestAnimationController>(chest, c => c.skeletonAnimation = chestSkin);

        GameObject chestCanvas = Obj("ChestCanvas", tag: "ChestCanvas");
        // The Chest component and its texts live on ChestCanvas, apart from the Chest object that
        // ClickManager_Resources receives.
        Add<Chest>(chestCanvas, c => {
            c.defaultChestCost = 5;
            c.chestCostText = Label("ChestCostText", chestCanvas);
            c.chestLevelText = Label("ChestLevelText", chestCanvas);
            // Each call lists item ID and chance in pairs. Level 0, for example, gives ID 0 at 60,
            // ID 3 at 40 and ID 5 at 10. PlayerWithHud starts chestLevel at 2.
            c.level0Items = Drops(0, 60, 3, 40, 5, 10);
            c.level1Items = Drops(0, 80, 2, 40, 4, 40);
            c.level2Items = Drops(1, 50, 7, 30, 8, 20, 6, 20);
            c.level3Items = Drops(6, 50, 8, 50);
            c.level4Items = Drops(6, 100, 8, 100);
        });
        Floor("Floor");
        GameObject canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        // The click manager reuses the menu roots from the ResourceCanvas that Menus returned, so
        // both objects hold the same menus.
        Add<ClickManager_Resources>(canvas, c => {
            c.inventoryMenu = menus.inventoryMenu; c.equipmentMenu = menus.equipmentMenu;
            c.potTransform = pot.transform; c.chest = chest;
        });
        Add<SceneLoader>(Obj("SceneLoader"));
    }

    /// <summary>Pairs of item ID and drop chance.</summary>
    static List<ChestDrop> Drops(params int[] pairs)
    {
        List<ChestDrop> drops = new List<ChestDrop>();
        // Values are read two at a time. An odd count makes pairs[i + 1] throw
        // IndexOutOfRangeException on the last, unpaired value.
        for (int i = 0; i < pairs.Length; i += 2) drops.Add(new ChestDrop { itemID = pairs[i], dropChance = pairs[i + 1] });
        return drops;
    }

    // ---- Reward: what the session earned, the loot to take, the inventory beside it.
    static void Reward()
    {
        MainCamera(0, 0);
        // This builds the same tooltips, inventory, equipment menu and ResourceCanvas as the
        // Resources scene.
        Menus();
        GameObject loot = Obj("LootCanvas");
        Add<LootCanvas>(loot, l => {
            l.expEarnedText = Label("ExpEarnedText", loot);
            l.soulsEarnedText = Label("SoulsEarnedText", loot);
            l.waveNumberText = Label("WaveNumberText", loot);
        });
        // LootMenu sits on a tagged child of the loot canvas, not on the canvas itself.
        Add<LootMenu>(Obj("LootBody", loot, tag: "LootBody"));
        Add<SceneLoader>(Obj("SceneLoader"));
    }

    static void RegisterInventoryPrefabs()
    {
        Host.RegisterPrefab("Prefabs/Inventory/Item", go => {
            // The tag lets scripts gather every item button by tag. The Equip label is kept as a
            // GameObject for ItemButton.
            go.tag = "ItemButton";
            Image icon = Picture("ItemIcon", go);
            Text quantity = Label("ItemQuantity", go);
            GameObject equip = Label("EquipButton", go, "Equip").gameObject;
            Add<ItemButton>(go, b => { b.itemIcon = icon; b.itemQTY = quantity; b.equipButton = equip; });
        });
        Host.RegisterPrefab("Prefabs/Inventory/LootItem", go => {
            // The loot button has the same icon and quantity children as the item button, but no
            // equip button.
            go.tag = "LootItemButton";
            Image icon = Picture("ItemIcon", go);
            Text quantity = Label("ItemQuantity", go);
            Add<LootItemButton>(go, b => { b.itemIcon = icon; b.itemQTY = quantity; });
        });
        Host.RegisterPrefab("Prefabs/Inventory/ItemDrop", go => {
            go.tag = "ItemDrop";
            // The drop starts at (-5, 3, -1), above the chest at x -5, much as the SoulDrop prefab
            // starts above the pot.
            go.transform.position = new Vector3(-5, 3, -1);
            Box(go, 0, 0, 0.6f, 0.6f, 0.6f);
            SpriteRenderer icon = Add<SpriteRenderer>(go);
            Add<Rigidbody>(go);
            Add<ItemDrop>(go, d => d.icon = icon);
        });
        Warning("InventoryFullCanvas", "Your inventory is full!");
        Warning("NoLuckThisTimeCanvas", "No luck this time!");
        Warning("LevelNotHighEnoughCanvas", "Your level is not high enough!");
        Host.RegisterPrefab("Prefabs/settingsCanvas", go => {
            GameObject question = Obj("AreYouSure", go);
            Label("Question", question, "Delete all progress?");
            Slider music = Add<Slider>(Obj("MusicSlider", go));
            Slider sound = Add<Slider>(Obj("SoundSlider", go));
            Add<settingsCanvas>(go, s => {
                s.areYouSure = question; s.musicSlider = music; s.soundSlider = sound;
                // The callbacks are set inside the setter, once the settingsCanvas exists. The set
                // command calls them after changing a slider's value.
                music.onValueChanged = s.musicSliderChanged;
                sound.onValueChanged = s.soundSliderChanged;
            });
        });
    }

    /// <summary>A warning canvas: its message, gone after two seconds.</summary>
    static void Warning(string name, string message)
    {
        // Each call captures its own message, so every warning prefab shows its own text and
        // removes itself after 2.
        Host.RegisterPrefab("Prefabs/" + name, go => { Label("Message", go, message); Add<Destroy>(go, d => d.destroyTimer = 2); });
    }
}
