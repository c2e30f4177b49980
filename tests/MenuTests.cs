using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void AnyKeyOnTheMainMenuFadesToResourcesWithItsMusic()
    {
        Play.Start();
        Play.Do("wait 0.1");
        // On the main menu the player waits at its hidden height, not at its playing position.
        Assert.Equal(Play.Player.playerHiddenPosition.y, Play.Obj("Player").transform.position.y);
        Play.Do("key space");
        Assert.Contains("[sound] Click", Play.Log);
        // The fade object appears at once. The music switches at 0.9 s while MainMenu is still
        // loaded, and the scene changes only between 0.9 s and 1.1 s.
        Assert.NotNull(Play.Obj("BlackScreen(Clone)"));
        Play.Do("wait 0.9");
        Assert.Contains("[sound] Resources", Play.Log);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Play.Do("wait 0.2");
        Assert.Equal("Resources", Application.loadedLevelName);
        Play.NoErrors();
    }

    [Fact]
    public void EachSceneSetsUpThePlayerAndHud()
    {
        Play.Start();
        Play.ToResources();
        Player p = Play.Player;
        Assert.Equal(p.playerPosition.y, p.transform.position.y);
        Assert.False(p.WaveDisplay.activeSelf);
        Assert.False(p.hpBar.activeSelf);
        Assert.True(p.xpBar.activeSelf);
        Assert.False(p.soulsText.enabled);
        // With no weapon, slot 0 shows the empty attachment; the pistol later appears on slot 1.
        Assert.Equal("Weapon/Empty", p.GetComponent<SkeletonAnimation>().skeleton.Slots.Items[0].attachmentName);

        Play.Do("send SceneLoader loadScene MissionSelection");
        Assert.Equal(p.playerHiddenPosition.y, p.transform.position.y);
        Assert.False(p.GetComponentInChildren<Canvas>().enabled);

        // Set directly before Battle loads, so Battle's setup picks it up; items[1] is the pistol.
        p.weaponSlot = Play.Get<ItemDatabase>("Item Database").items[1];
        p.hasWeapon = true;
        Play.Do("send SceneLoader loadScene Battle");
        Assert.Equal("pistol", p.defaultStance);
        Assert.Equal("Weapon/Pistol", p.GetComponent<SkeletonAnimation>().skeleton.Slots.Items[1].attachmentName);
        Assert.True(p.WaveDisplay.activeSelf);
        Assert.True(p.soulsText.enabled);

        Play.Do("send SceneLoader loadScene Reward");
        // Takes the first log line naming Victory, so output written after it cannot break the
        // check.
        Assert.EndsWith("[sound] Victory", Play.Log.Trim().Split('\n').First(l => l.Contains("Victory")).Trim());
        Play.NoErrors();
    }

    [Fact]
    public void ButtonsAndHotkeysNavigate()
    {
        Play.Start();
        Play.ToResources();
        Play.Do("key u");
        Assert.Equal("Upgrades", Application.loadedLevelName);
        Play.Do("send SceneLoader clickAndLoadScene Resources", "key i");
        Assert.True(Play.Get<ResourceCanvas>("ResourceCanvas").inventoryMenu.activeSelf);
        Play.Do("key b");
        Assert.Equal("Battle", Application.loadedLevelName);
        Play.Do("send SceneLoader clickAndLoadScene Resources", "wait 0.1");
        Play.ToBattle("FightClub");
        Play.Do("send SceneLoader openURL http://localhost/");
        Assert.Contains("[url] http://localhost/", Play.Log);

        // The sources are fetched before Reward, so the same objects are checked again after
        // returning to Resources.
        AudioSource[] music = Play.Obj("BackgroundAudio").GetComponents<AudioSource>();
        Assert.Contains(music, a => a.isPlaying);
        Play.Do("send SceneLoader clickAndLoadScene Reward");
        Assert.DoesNotContain(music, a => a.isPlaying);
        Play.Do("send SceneLoader clickAndLoadScene Resources", "wait 0.1");
        Assert.Equal("Resources", Application.loadedLevelName);
        Assert.Contains(music, a => a.isPlaying && a.clip.name.StartsWith("Resources"));
        Play.NoErrors();
    }

    [Fact]
    public void MissionSelectionShowsLocksPansAndStartsUnlockedMissions()
    {
        Play.Start();
        Play.ToResources();
        Play.Do("send SceneLoader clickAndLoadScene MissionSelection", "wait 0.1");
        Assert.Equal("Prefabs/MissionIcons/FightClub", Play.Get<SpriteRenderer>("FightClub").sprite.name);
        Assert.Equal("Prefabs/MissionIcons/Locked", Play.Get<SpriteRenderer>("GrandChase").sprite.name);
        Assert.Null(Play.Obj("GrandChaseTitle"));

        // Half the scrollbar pans the camera to x = 10.
        Play.Do("set Scrollbar 0.5");
        Assert.Equal(10, Camera.main.transform.position.x);
        // The mission under the pointer is still locked, so 1.2 s pass with no scene change.
        Play.Do("click 0 0", "wait 1.2");
        Assert.Equal("MissionSelection", Application.loadedLevelName);

        // Unlocking at run time is enough: the same click now starts Battle for that mission.
        Play.Gm.missionsUnlocked.Add("GrandChase");
        Play.Do("click 0 0", "wait 1.1");
        Assert.Equal("Battle", Application.loadedLevelName);
        Assert.Equal("GrandChase", Play.Gm.currentMission);
        Play.NoErrors();
    }

    [Fact]
    public void SortListOrdersTheItemsByType()
    {
        Play.Start();
        ItemDatabase database = Play.Get<ItemDatabase>("Item Database");
        Play.Do("wait 0.1", "gui Sort List");
        string[] types = database.items.Select(i => i.itemType).ToArray();
        // Compares against the default string ordering of the same types.
        Assert.Equal(types.OrderBy(t => t), types);
        Assert.Equal(new[] { 2, 0, 3 }, database.items.Take(3).Select(i => i.ID));
    }

    [Fact]
    public void QuittingSavesAndTheNextStartLoadsItBackUntilPrefsAreCleared()
    {
        // The first start only makes a fresh data folder; the keepData starts after it reuse that
        // folder, so all three runs share one save.
        Play.Start();
        Play.Do("wait 0.1");
        Play.Start(keepData: true);
        Play.ToResources();
        Play.NoErrors();
        Play.Player.souls = 42;
        Play.Player.weaponSlot = Play.Get<ItemDatabase>("Item Database").items[7];
        Play.Player.hasWeapon = true;
        Play.Do("key i");
        Play.Get<Inventory>("Inventory").addItem(0);
        Play.Gm.missionsUnlocked.Add("GrandChase");
        // Quitting writes the save file that the next start reads back.
        Play.Do("quit");
        string data = Application.persistentDataPath;
        Assert.True(File.Exists(Path.Combine(data, "SaveData.xml")));

        Play.Start(keepData: true);
        Play.Do("wait 0.1");
        Assert.Equal(42, Play.Player.souls);
        Assert.Equal("Shotgun", Play.Player.weaponSlot.name);
        Assert.Single(Play.Get<Inventory>("Inventory").inventory);
        Assert.Contains("GrandChase", Play.Gm.missionsUnlocked);

        // Prefs are cleared before quitting, and the next start still comes back empty.
        Play.Do("send GameManager clearPrefs", "quit");
        Play.Start(keepData: true);
        Play.Do("wait 0.1");
        Assert.Equal(0, Play.Player.souls);
        Assert.Empty(Play.Get<Inventory>("Inventory").inventory);
        Play.NoErrors();
    }
}
