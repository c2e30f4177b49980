/*
 * Drives the Resources scene and the scenes next to it through Play's host commands. It checks the
 * results against UI text, component fields and the captured console log, covering rewards, the
 * pot and chest, inventory, equipment, stats, settings, audio and skeleton animation. Each scene
 * test calls Play.Start for a fresh data folder and log, then Play.ToResources. It then writes
 * state straight into Player, GameManager or Inventory so that one rule is tested at a time, and
 * it ends with Play.NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResourcesTests
{
    /// <summary>
    /// Looks up the Inventory component again on every read, so it follows whichever object
    /// Commands.Find returns after a scene load.
    /// </summary>
    static Inventory Inv { get { return Play.Get<Inventory>("Inventory"); } }
    static string Text(string name) { return Play.Get<Text>(name).text; }

    /// <summary>The inventory button of an item, as the send command names it.</summary>
    static string ButtonOf(int id)
    {
        // Keeps Host.Objects order, which the "#n" suffix of a send command counts in, 1-based, as
        // "LootItem(Clone)#2" does below.
        GameObject[] buttons = Host.Objects.Where(g => g.name == "Item(Clone)").ToArray();
        // Adds 1 to the zero-based index. For example, buttons with IDs 0, 1, 7 and 6 and id 7
        // give index 2, so the result is "Item(Clone)#3".
        return "Item(Clone)#" + (System.Array.FindIndex(buttons, b => b.GetComponent<ItemButton>().ID == id) + 1);
    }

    [Fact]
    public void RewardShowsTheSessionAndTakesLootIntoFreeSlotsUpToTheCap()
    {
        Play.Start();
        Play.ToResources();
        GameManager gm = Play.Gm;
        // Session loot of IDs 0, 0 and 2 is expected to become two loot buttons, one for item 0
        // with quantity 2 and one for item 2.
        gm.invEarnedInSession.AddRange(new[] { 0, 0, 2 });
        gm.xpEarnedInSession = 30;
        gm.soulsEarnedInSession = 40;
        gm.highestWave = 7;
        // The 0.1 second wait lets the Reward scene start before its texts are read.
        Play.Do("send SceneLoader clickAndLoadScene Reward", "wait 0.1");
        Assert.Equal("Exp earned: 30", Text("ExpEarnedText"));
        Assert.Equal("Souls earned: 40", Text("SoulsEarnedText"));
        Assert.Equal("7", Text("WaveNumberText"));
        Assert.Equal(2, Host.Objects.Count(g => g.name == "LootItem(Clone)"));
        Assert.Equal("2", Play.Get<LootItemButton>("LootItem(Clone)").itemQTY.text);

        // The tooltip needs half a second of hover before JunkName exists, and pointerExit is
        // expected to remove it again.
        Play.Do("send LootItem(Clone) pointerEnter", "wait 0.5");
        Assert.Equal("Bottle Cap", Text("JunkName"));
        Play.Do("send LootItem(Clone) pointerExit");
        Assert.Null(Play.Obj("JunkName"));

        // Opens the inventory menu before taking. Taking from the item-0 stack moves one unit, so
        // the inventory gets one entry and the button drops from 2 to 1.
        Play.Do("send ResourceCanvas toggleInventoryMenuWithSound", "send LootItem(Clone) take");
        Assert.Single(Inv.inventory);
        Assert.Equal("1", Play.Get<LootItemButton>("LootItem(Clone)").itemQTY.text);

        // With one slot and that slot already holding item 0, the test expects the second loot
        // stack (item 2) to be refused with the InventoryFull sound and canvas.
        Play.Player.slotsAvailable = 1;
        Play.Do("send LootItem(Clone)#2 take");
        Assert.Contains("[sound] InventoryFull", Play.Log);
        Assert.NotNull(Play.Obj("InventoryFullCanvas(Clone)"));
        Assert.Single(Inv.inventory);

        Play.Player.slotsAvailable = 6;
        // One entry plus 98 copies makes 99 entries. With six slots, the test expects the next
        // take to be refused at this count.
        for (int i = 0; i < 98; i++) Inv.inventory.Add(Inv.inventory[0]);
        Play.Do("wait 2.1", "send LootItem(Clone) take");
        Assert.Equal(99, Inv.inventory.Count);
        Assert.NotNull(Play.Obj("InventoryFullCanvas(Clone)"));

        Play.Do("send LootCanvas takeAll", "wait 0.1");
        // The inventory is at its cap, so the test checks a sum rather than exact places. For
        // example, item 2 taken (1) plus the refused item-0 button left over (1) gives 2.
        Assert.Equal(2, Inv.inventory.Count(i => i.ID == 2) + Host.Objects.Count(g => g.name == "LootItem(Clone)"));
        Assert.Contains(Inv.inventory, i => i.ID == 2);
        Play.NoErrors();
    }

    [Fact]
    public void ThePotGivesSoulsAndTheChestCostsItsLevelsPriceAndDropsItems()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        // Each pot hit is followed by 0.7 seconds before the next, and 1.5 more seconds let the
        // souls arrive. Four hits are expected to give 4 souls, shown on the HUD.
        for (int i = 0; i < 4; i++) Play.Do("click 5 2", "wait 0.7");
        Play.Do("wait 1.5");
        Assert.Equal(4, p.souls);
        Assert.Equal("4", Text("SoulsTextResources"));

        // Level 0 costs 5 and level 1 costs 10. After three presses up the level reads 2 at cost
        // 20, so the third press does not raise it.
        Assert.Equal("5", Text("ChestCostText"));
        Play.Do("send ChestCanvas arrowPressed 1");
        Assert.Equal("10", Text("ChestCostText"));
        Play.Do("send ChestCanvas arrowPressed 1", "send ChestCanvas arrowPressed 1");
        Assert.Equal("2", Text("ChestLevelText"));
        Assert.Equal("20", Text("ChestCostText"));
        // Raising chestLevel to 3 is expected to make the next press up show cost 5, and three
        // presses down end at level 0.
        p.chestLevel = 3;
        Play.Do("send ChestCanvas arrowPressed 1");
        Assert.Equal("5", Text("ChestCostText"));
        Play.Do("send ChestCanvas arrowPressed -1", "send ChestCanvas arrowPressed -1", "send ChestCanvas arrowPressed -1");
        Assert.Equal("0", Text("ChestLevelText"));

        // With 4 souls the first chest click turns the player (facing 1). With 12 souls the next
        // click sets facing 0 and still takes no souls.
        Play.Do("click -5 1");
        Assert.Equal(1, p.facing);
        p.souls = 12;
        Play.Do("click -5 1");
        Assert.Equal(0, p.facing);
        Assert.Equal(12, p.souls);
        Chest chest = Play.Get<Chest>("ChestCanvas");
        // A drop chance of -1 makes every level-0 item miss, so opening costs 5 (12 to 7) and
        // shows the no-luck canvas.
        chest.level0Items.ForEach(c => c.dropChance = -1);
        Play.Do("wait 0.6", "click -5 1");
        Assert.Equal(7, p.souls);
        Assert.NotNull(Play.Obj("NoLuckThisTimeCanvas(Clone)"));

        chest.level0Items[0].dropChance = 100;
        // Moving the mouse to (0, 5) and waiting 1.5 seconds lets the drop become active before it
        // is checked.
        Play.Do("click -5 1", "mouse 0 5", "wait 1.5");
        Assert.Equal(2, p.souls);
        GameObject drop = Play.Obj("ItemDrop(Clone)");
        Assert.True(drop.GetComponent<ItemDrop>().isActive);
        Assert.Equal("Prefabs/Inventory/Junk/BottleCap", drop.GetComponent<SpriteRenderer>().sprite.name);
        Play.Click(drop);
        Play.Do("wait 0.1");
        // Uses == rather than Assert.Null, so the check goes through the GameObject's equality
        // operator after the click removes the drop.
        Assert.True(drop == null);
        Assert.Equal(0, Inv.inventory.Single().ID);
        Play.NoErrors();
    }

    [Fact]
    public void ItemDropsWaitOnTheGroundWhileTheInventoryIsFullButJunkStillStacks()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        p.souls = 20;
        p.slotsAvailable = 1;
        // Facing 0 is set first, so after the 0.6 second wait a single click opens the chest, as
        // in the previous test.
        p.setFacing(0);
        Chest chest = Play.Get<Chest>("ChestCanvas");
        // Both items drop for certain: item 0 is junk, and item 5 needs a slot.
        chest.level0Items = new System.Collections.Generic.List<ChestDrop> { new ChestDrop { itemID = 0, dropChance = 100 }, new ChestDrop { itemID = 5, dropChance = 100 } };
        Play.Do("wait 0.6", "click -5 1", "mouse 0 5", "wait 1.5");
        GameObject[] drops = Host.Objects.Where(g => g.name == "ItemDrop(Clone)").ToArray();
        GameObject junk = drops.First(d => d.GetComponent<ItemDrop>().id == 0), potion = drops.First(d => d.GetComponent<ItemDrop>().id == 5);
        Play.Click(junk);
        Play.Do("mouse 0 5", "wait 2.1");
        // The junk already fills the only slot, so the potion is expected to stay on the ground
        // while the full canvas shows.
        Play.Click(potion);
        Play.Do("wait 0.1");
        Assert.NotNull(Play.Obj("InventoryFullCanvas(Clone)"));
        Assert.True(potion != null);
        Assert.Single(Inv.inventory);

        Play.Do("click -5 1", "mouse 0 5", "wait 1.5");
        GameObject second = Host.Objects.First(g => g.name == "ItemDrop(Clone)" && g.GetComponent<ItemDrop>().id == 0);
        Play.Click(second);
        Play.Do("wait 0.1");
        // A second junk pick-up is still accepted with the slot full, giving two item-0 entries.
        Assert.Equal(2, Inv.inventory.Count(i => i.ID == 0));
        Play.NoErrors();
    }

    [Fact]
    public void EquippingChecksLevelSwapsUnequipsIntoAFreeSlotAndSellingIsCapped()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        Play.Do("key i");
        // Adds items 1, 7, 6, 0 and 0. The two item-0 units are expected to share one button,
        // giving four buttons with quantity 2 on item 0.
        foreach (int id in new[] { 1, 7, 6, 0, 0 }) Inv.addItem(id);
        Play.Do("key i", "key u", "send SceneLoader clickAndLoadScene Resources", "key i");
        Assert.Equal(4, Host.Objects.Count(g => g.name == "Item(Clone)"));
        Assert.Equal("2", Play.Get<ItemButton>(ButtonOf(0)).itemQTY.text);
        // ItemSlot7 is expected to show the lock sprite and ItemSlot6 no sprite.
        Assert.Equal("Prefabs/Inventory/Lock", Play.Get<Image>("ItemSlot7").sprite.name);
        Assert.Null(Play.Get<Image>("ItemSlot6").sprite);

        Play.Do("send " + ButtonOf(1) + " equip");
        Assert.Equal("Pistol", p.weaponSlot.name);
        Assert.Equal("ATK 16", Text("AttackText"));
        Assert.Equal("Prefabs/Inventory/Weapons/Pistol", Play.Get<Image>("WeaponIcon").sprite.name);
        Assert.DoesNotContain(Inv.inventory, i => i.ID == 1);

        // Equipping the shotgun while holding the pistol swaps them, and the pistol returns to the
        // inventory.
        Play.Do("send " + ButtonOf(7) + " equip");
        Assert.Equal("Shotgun", p.weaponSlot.name);
        Assert.Contains(Inv.inventory, i => i.ID == 1);

        // Item 6 is refused with the level canvas, and the shotgun stays equipped.
        Play.Do("send " + ButtonOf(6) + " equip");
        Assert.Equal("Shotgun", p.weaponSlot.name);
        Assert.NotNull(Play.Obj("LevelNotHighEnoughCanvas(Clone)"));

        Play.Do("send WeaponIcon pointerEnter", "wait 0.5");
        Assert.Equal("Shotgun", Text("EquipName"));
        Assert.Equal("ATK 9", Text("EquipAttack"));
        Play.Do("send WeaponIcon pointerExit");

        // The three stacks (pistol, item 6 and item 0) fill three slots, so unequip is expected to
        // do nothing until six slots are available.
        p.slotsAvailable = 3;
        Play.Do("send ResourceCanvas unequipButton Weapon");
        Assert.True(p.hasWeapon);
        p.slotsAvailable = 6;
        Play.Do("send ResourceCanvas unequipButton Weapon");
        Assert.False(p.hasWeapon);
        Assert.Equal("ATK 10", Text("AttackText"));
        Assert.Contains(Inv.inventory, i => i.ID == 7);

        // Souls 9 with a cap of 10: selling one item 0 is expected to stop at 10 and leave one
        // item-0 entry.
        p.souls = 9;
        p.soulsMax = 10;
        Play.Do("send " + ButtonOf(0) + " sell");
        Assert.Equal(10, p.souls);
        Assert.Single(Inv.inventory, i => i.ID == 0);
        Assert.Contains("[sound] SellItem", Play.Log);
        Play.NoErrors();
    }

    [Fact]
    public void StatsAddBaseUpgradesAndEquipmentAndTheHudAbbreviatesLargeNumbers()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        GameManager gm = Play.Gm;
        gm.battleUpgrades.Add(new BattleUpgrade { buffAttack = 5, buffHPMax = 10, buffSoulsRate = 1 });
        // Each buffGeneral equals the name length, so every stat shows which upgrade fed it:
        // soulful 7, backpack 8, treasure chest 14, law of attraction 17 and limitless 9.
        foreach (string name in new[] { "soulful", "backpack", "treasure chest", "law of attraction", "limitless" })
            gm.resourceUpgrades.Add(new ResourceUpgrade { name = name, buffGeneral = name.Length });
        p.weaponSlot = Play.Get<ItemDatabase>("Item Database").items[1];
        p.necklaceSlot = Play.Get<ItemDatabase>("Item Database").items[4];
        // hp is set to 1 so the test can show that calculateStats refills it to the new maximum of
        // 110.
        p.hp = 1;
        p.calculateStats();
        Assert.Equal(21, p.currentAttack);
        Assert.Equal(15, p.currentCritical);
        Assert.Equal(110, p.currentHPMax);
        Assert.Equal(110, p.hp);
        Assert.Equal(7, p.currentSoulsRate);
        Assert.Equal(8, p.slotsAvailable);
        Assert.Equal(14, p.chestLevel);
        Assert.Equal(17, p.magnetPower);
        Assert.Equal(9, p.soulsMax);

        // Raising the cap keeps 12345 souls from being clipped, so the battle HUD can show
        // "12,3K".
        p.soulsMax = 100000000;
        p.souls = 12345;
        Play.ToBattle("FightClub");
        Assert.Equal("12,3K", Text("SoulsText"));
        Assert.Equal("110/110", Text("HPText"));
        Assert.Equal("1", Text("LevelText"));
        Play.NoErrors();
    }

    [Fact]
    public void NumFormatCutsToOneDecimalAboveTenThousand()
    {
        // Values below 10000 print as they are. From 10000 up, one decimal is cut rather than
        // rounded and a comma is the separator: 1999999 gives "1,9M", not "2,0M".
        Assert.Equal("9999", 9999.numFormat());
        Assert.Equal("10,0K", 10000.numFormat());
        Assert.Equal("123,4K", 123456.numFormat());
        Assert.Equal("1,9M", 1999999.numFormat());
        Assert.Equal("12,3M", 12345678.numFormat());
        Assert.Equal("388,6M", 388669061.numFormat());
    }

    [Fact]
    public void SettingsSetVolumesAndDeletingProgressRestartsAsANewGame()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        Play.Do("send ResourceCanvas settingsMenu", "wait 0.1");
        Assert.True(Play.Get<ResourceCanvas>("ResourceCanvas").isSettings);
        // A full sound slider is expected to give 0.7 on the AudioManager and on all of its
        // sources, and a music value of 0.5 to reach every background source.
        Play.Do("set SoundSlider 1", "set MusicSlider 0.5");
        AudioManager am = Play.Get<AudioManager>("AudioManager");
        Assert.Equal(0.7f, am.soundLevel, 3);
        Assert.All(Play.Obj("AudioManager").GetComponents<AudioSource>(), a => Assert.Equal(0.7f, a.volume, 3));
        Assert.All(Play.Obj("BackgroundAudio").GetComponents<AudioSource>(), a => Assert.Equal(0.5f, a.volume, 3));

        Play.Do("send settingsCanvas(Clone) deleteProgress");
        Assert.NotNull(Play.Obj("AreYouSure"));
        Play.Do("send settingsCanvas(Clone) no");
        Assert.Null(Play.Obj("AreYouSure"));

        p.souls = 50;
        p.xp = 5;
        Play.Gm.missionsUnlocked.Add("GrandChase");
        // Confirming the delete is expected to clear souls, xp and unlocked missions at once, then
        // load MainMenuNewGame after 1.1 seconds.
        Play.Do("send settingsCanvas(Clone) deleteProgress", "send settingsCanvas(Clone) yes");
        Assert.Equal(0, p.souls);
        Assert.Equal(0, p.xp);
        Assert.Empty(Play.Gm.missionsUnlocked);
        Play.Do("wait 1.1");
        Assert.Equal("MainMenuNewGame", Application.loadedLevelName);
        Play.ToResources();
        Assert.Equal("Resources", Application.loadedLevelName);

        Play.Do("send ResourceCanvas settingsMenu", "wait 0.1", "send settingsCanvas(Clone) close");
        Assert.Null(Play.Obj("settingsCanvas(Clone)"));
        Assert.False(Play.Get<ResourceCanvas>("ResourceCanvas").isSettings);
        Play.NoErrors();
    }

    [Fact]
    public void SoundsPlayFromTheirSourcesOrOneShotsAndMusicChainsToTheNextTrack()
    {
        Play.Start();
        // One-second clips, set before Resources loads, make the music tracks end quickly.
        foreach (AudioSource track in Play.Obj("BackgroundAudio").GetComponents<AudioSource>()) track.clip.length = 1;
        Play.ToResources();
        AudioManager am = Play.Get<AudioManager>("AudioManager");
        am.playSound("Equip");
        Assert.EndsWith("[sound] Equip", Play.Log.TrimEnd());
        am.soundLevel = 0.4f;
        am.playSound("Shotgun");
        Play.Do("wait 0.1");
        // The Shotgun sound is expected to spawn its own audio object, at the soundLevel set just
        // before.
        Assert.Equal(0.4f, Play.Get<AudioSource>("ShotgunAudio(Clone)").volume, 3);
        Play.Do("wait 4.1");
        Assert.Contains("Song ended", Play.Log);
        Play.Do("wait 60");
        Assert.Equal(2, Play.Log.Split('\n').Count(l => l.StartsWith("[sound] Resources")));

        int ended = Play.Log.Split('\n').Count(l => l == "Song ended");
        while (Play.Log.Split('\n').Count(l => l == "Song ended") == ended) Host.Frame();
        Play.ToBattle("FightClub");
        Play.Do("wait 60");
        // Only log text after the last Battle scene marker is searched, so Resources tracks logged
        // before the change do not count.
        Assert.DoesNotContain("[sound] Resources", Play.Log.Substring(Play.Log.LastIndexOf("[scene] Battle")));
        Play.NoErrors();
    }

    [Fact]
    public void ThePotAndChestSkeletonsPlayBrieflyWhenHitThenFreeze()
    {
        Play.Start();
        Play.ToResources();
        SkeletonAnimation pot = Play.Get<SkeletonAnimation>("Pot"), chest = Play.Get<SkeletonAnimation>("Chest");
        Play.Do("wait 0.2");
        // Both skeletons are expected to stop themselves within 0.2 seconds of the scene starting.
        Assert.False(pot.enabled);
        Assert.False(chest.enabled);
        Play.Do("click 5 2");
        Assert.True(pot.enabled);
        float time = pot.state.GetCurrent(0).Time;
        Play.Do("wait 0.3");
        // A hit enables the pot skeleton, and its track time is expected to advance while it
        // plays.
        Assert.True(pot.state.GetCurrent(0).Time > time);
        Play.Do("wait 0.3");
        Assert.False(pot.enabled);

        Play.Player.souls = 10;
        // Uses the same turn, wait and click order that the chest tests need before the chest
        // opens.
        Play.Do("click -5 1", "wait 0.6", "click -5 1");
        Assert.True(chest.enabled);
        Play.Do("wait 0.6");
        Assert.False(chest.enabled);
        Play.NoErrors();
    }
}
