using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes with a data folder of its own and plays host commands.</summary>
public static class Play
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    static StringWriter output = new StringWriter();

    public static string Log { get { return output.ToString(); } }

    /// <summary>A fresh game; keepData starts again on the previous test run's saved data.</summary>
    public static void Start(int seed = 1, bool keepData = false)
    {
        if (!keepData) Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Root, Guid.NewGuid().ToString("N")));
        output = new StringWriter();
        Console.SetOut(output);
        Game.Start(seed);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    public static GameObject Obj(string name) { return Commands.Find(name); }
    public static T Get<T>(string name) { return Commands.Find(name).GetComponent<T>(); }
    public static Player Player { get { return Get<Player>("Player"); } }
    public static GameManager Gm { get { return Get<GameManager>("GameManager"); } }

    /// <summary>Clicks the middle of the object's collider, where the screen shows it.</summary>
    public static void Click(GameObject g)
    {
        Vector3 p = g.transform.position + g.GetComponent<BoxCollider>().center - Camera.main.transform.position;
        Do("click " + p.x + " " + p.y);
    }

    /// <summary>Any key on the main menu, then Resources.</summary>
    public static void ToResources() { Do("key space", "wait 1.1"); }

    /// <summary>From Resources through MissionSelection into Battle, until wave 1 is under way.</summary>
    public static void ToBattle(string mission)
    {
        Do("send SceneLoader clickAndLoadScene MissionSelection");
        Click(Obj(mission));
        Do("wait 1.1");
        Assert.Equal("Battle", Application.loadedLevelName);
        Do("wait 1.6");
    }

    /// <summary>Live enemies; arrived ones can be clicked.</summary>
    public static GameObject[] Enemies(bool arrived = true)
    {
        return Host.Objects.Where(g => g.tag == "Enemy" && g.GetComponent<Enemy>().health > 0
            && (!arrived || g.GetComponent<BoxCollider>().enabled)).ToArray();
    }

    /// <summary>Clicks enemies that have arrived until the wave number moves on (or seconds run out).</summary>
    public static void ClearWave(float seconds = 20)
    {
        int wave = Gm.currentWave;
        for (int frame = 0; frame < seconds * 60 && Gm.currentWave == wave && Application.loadedLevelName == "Battle"; frame++)
        {
            GameObject enemy = Enemies().FirstOrDefault();
            if (enemy != null) Click(enemy); else Host.Frame();
        }
    }

    public static void NoErrors() { Assert.Empty(Host.Errors); }
}
