using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static Enemy FirstEnemy() { return Play.Enemies().First().GetComponent<Enemy>(); }

    [Fact]
    public void FightClubRunsItsTwentyWavesWithABossUnlocksGrandChaseAndEndsInReward()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Assert.True(Play.Obj("WaveManager").GetComponent<WaveManager>().envFightClub.activeSelf);
        while (Play.Gm.currentWave < 10) Play.ClearWave();
        Assert.Empty(Play.Enemies(false));
        Play.Do("wait 1.1");
        Assert.Contains("[sound] BossSiren", Play.Log);
        Assert.NotNull(Play.Obj("BossWarningCanvas(Clone)"));
        Assert.Empty(Play.Enemies(false));
        Play.Do("wait 5");
        Assert.Equal(4, Play.Enemies(false).Length);
        Assert.Contains("[sound] NewWave", Play.Log);
        Play.ClearWave();
        Assert.Contains("GrandChase", Play.Gm.missionsUnlocked);
        while (Application.loadedLevelName == "Battle" && Play.Gm.currentWave <= 20) Play.ClearWave();
        Play.Do("wait 6.1");
        Assert.Equal("Reward", Application.loadedLevelName);
        Assert.Equal(20, Play.Gm.highestWave);
        Assert.Contains("[sound] Victory", Play.Log);
        Play.NoErrors();
    }

    [Fact]
    public void GrandChaseRaisesThePlayerFloorAndEntryPointsAndStreetRiotShowsItsStreet()
    {
        Play.Start();
        Play.ToResources();
        Play.Gm.missionsUnlocked.Add("GrandChase");
        Play.ToBattle("GrandChase");
        WaveManager wm = Play.Get<WaveManager>("WaveManager");
        Assert.True(wm.envBus.activeSelf);
        Assert.Equal(7, Play.Obj("Player").transform.position.y);
        Assert.Equal(6.25f, Play.Obj("Plane").transform.position.y);
        Assert.Equal(6.75f, wm.epR1.transform.position.y);
        Play.Do("wait 1.5");
        Assert.Equal(6.75f, Play.Obj("enemyR1").transform.position.y);
        Assert.InRange(Camera.main.transform.position.y, 6.5f, 7f);
        Assert.Contains("[sound] GrandChase1", Play.Log);

        Play.Do("send SceneLoader clickAndLoadScene Resources", "wait 0.1");
        Play.ToBattle("StreetRiot");
        Assert.True(Play.Get<WaveManager>("WaveManager").envRiot.activeSelf);
        Assert.Equal(2, Play.Enemies(false).Length);
        Play.NoErrors();
    }

    [Fact]
    public void FightClubWave16BringsItsThreeEnemies()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Play.Get<WaveManager>("WaveManager").loadWave(16, "FightClub");
        string[] titles = Play.Enemies(false).Select(e => e.GetComponent<Enemy>().title).ToArray();
        Assert.Equal(2, titles.Count(t => t == "TroubleMaker"));
        Assert.Single(titles, "WhiteBelt");
        Play.NoErrors();
    }

    [Fact]
    public void EnemiesWalkInAttackOnACycleAndDieLeavingParticles()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Player p = Play.Player;
        Play.Do("wait 1.2");
        GameObject thug = Play.Obj("enemyR1");
        Assert.Equal(3, thug.transform.position.x);
        Assert.Equal("StreetThug", Play.Get<UnityEngine.UI.Text>("EnemyTitleText").text);
        Assert.Equal(100, p.hp);

        thug.GetComponent<Enemy>().critical = -1;
        SkeletonAnimation skin = thug.GetComponent<SkeletonAnimation>();
        for (int cycle = 0; cycle < 6; cycle++)
        {
            Play.Do("wait 2");
            Assert.StartsWith("attack", skin.AnimationName);
            Assert.Equal(skin.AnimationName == "attack1" ? 90 : 80, p.hp);
            p.hp = 100;
        }
        Assert.NotNull(Play.Obj("TextOnSpot(Clone)"));
        Assert.Equal("isHit", p.heartsHitAnim.trigger);

        p.hp = 25;
        thug.GetComponent<Enemy>().critical = 100;
        thug.GetComponent<EnemyWalkOn>().numHitsAttack2 = 1;
        Play.Do("wait 2");
        Assert.NotNull(Play.Obj("NearDeathCanvas(Clone)"));
        Assert.NotNull(Play.Obj("TextOnSpot_Red(Clone)"));

        p.hp = 100;
        p.currentCritical = -1;
        thug.GetComponent<Enemy>().souls = 0;
        while (thug.GetComponent<SkeletonAnimation>().AnimationName != "idle") Host.Frame();
        Play.Click(thug);
        Assert.Equal("hit", thug.GetComponent<SkeletonAnimation>().AnimationName);
        Play.Do("wait 0.4");
        Play.Click(thug);
        Assert.Equal("death", thug.GetComponent<SkeletonAnimation>().AnimationName);
        Play.Do("wait 0.55");
        Assert.NotNull(Play.Obj("DeathParticles(Clone)"));
        Play.Do("wait 0.3");
        Assert.True(thug == null);
        Play.NoErrors();
    }

    [Fact]
    public void AttackingTurnsFirstThenDealsAttackLessDefenceAndKillsGiveXpSoulsAndDrops()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("StreetRiot");
        Player p = Play.Player;
        p.currentCritical = -1;
        Play.Do("wait 1.2");
        Enemy left = Play.Get<Enemy>("enemyL1");
        Play.Click(left.gameObject);
        Assert.Equal(0, p.facing);
        Assert.Equal(15, left.health);
        Play.Click(left.gameObject);
        Assert.Equal(5, left.health);
        Play.Do("wait 0.1");
        Assert.Equal("-10", Play.Get<UnityEngine.UI.Text>("TextOnSpot_White(Clone)").text);

        left.drops[0].dropPerc = 100;
        Play.Click(left.gameObject);
        Assert.Equal(10, p.xp);
        Assert.Equal(3, Host.Objects.Count(g => g.tag == "SoulDrop"));
        Assert.Contains(0, Play.Gm.invEarnedInSession);
        Assert.Equal("Bottle Cap", Play.Get<UnityEngine.UI.Text>("ItemTitle").text);

        Enemy second = Play.Get<Enemy>("enemyL2");
        second.defense = 50;
        p.currentCritical = 100;
        Play.Click(second.gameObject);
        Assert.Equal(13, second.health);
        Assert.NotNull(Host.Objects.FirstOrDefault(g => g.name.StartsWith("TextOnSpot_") && !g.name.Contains("White")));
        second.health = 1;
        second.souls = 25;
        Play.Click(second.gameObject);
        Assert.Equal(55, Host.Objects.Where(g => g.tag == "SoulDrop").Sum(g => g.GetComponent<SoulDrop>().qty));
        Assert.Equal(2, p.xpLevel);
        Assert.Equal(0, p.xp);
        Assert.Equal(40, p.XPMax);
        Assert.Equal(110, p.hp);
        Assert.Contains("[sound] LevelUp", Play.Log);
        Assert.Equal(2, Play.Gm.currentWave);
        Play.NoErrors();
    }

    [Fact]
    public void SoulsLandAndAreCollectedByHoveringAtTheSoulsRateUpToTheCap()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Player p = Play.Player;
        p.currentSoulsRate = 2;
        p.soulsMax = 50;
        Play.ClearWave();
        Play.Do("mouse 0 5", "wait 1.5");
        GameObject[] souls = Host.Objects.Where(g => g.tag == "SoulDrop").ToArray();
        Assert.Equal(3, souls.Length);
        Assert.All(souls, s => Assert.True(s.GetComponent<SoulDrop>().isActive));
        Rigidbody pulled = souls[0].GetComponent<Rigidbody>();
        float x = souls[0].transform.position.x - Camera.main.transform.position.x, y = -0.2f - Camera.main.transform.position.y;
        Play.Do("mouse " + (x + 1.5f) + " " + y);
        Assert.True(pulled.isKinematic);
        Play.Do("mouse " + (x + 10) + " " + y);
        Assert.False(pulled.isKinematic);
        foreach (GameObject soul in souls)
            if (soul) Play.Do("mouse " + (soul.transform.position.x + 0.5f) + " -0.2", "wait 0.7");
        Assert.All(souls, s => Assert.True(s == null));
        Assert.Equal(50, p.souls);
        Assert.Equal(30, Play.Gm.soulsEarnedInSession);
        Play.NoErrors();
    }

    [Fact]
    public void AtZeroHealthTheDeathAnimationEndsTheBattleInDefeat()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Play.Player.hp = 5;
        while (Play.Player.hp > 0) Host.Frame();
        Assert.Equal("fists_death", Play.Obj("Player").GetComponent<SkeletonAnimation>().AnimationName);
        Play.Do("wait 0.6");
        Assert.Equal("Reward", Application.loadedLevelName);
        Assert.Contains("[sound] Defeat", Play.Log);
        Assert.Equal(1, Play.Gm.highestWave);
        Assert.Equal(Play.Player.currentHPMax, Play.Player.hp);
        Play.NoErrors();
    }

    [Fact]
    public void TheCameraFollowsWithinItsBoundsAndTimersAndPersistenceHold()
    {
        Play.Start();
        Play.ToResources();
        Play.ToBattle("FightClub");
        Play.Obj("Player").transform.position = new Vector3(10, 20, 0);
        Play.Do("wait 3");
        Assert.Equal(2, Camera.main.transform.position.x, 2);
        Assert.Equal(8, Camera.main.transform.position.y, 2);
        Assert.NotNull(Play.Obj("UpgradeDatabase"));
        Play.Get<AudioManager>("AudioManager").playSound("Kick");
        Assert.NotNull(Play.Obj("KickAudio(Clone)"));
        Play.Do("wait 1.1");
        Assert.Null(Play.Obj("KickAudio(Clone)"));
        Play.NoErrors();
    }
}
