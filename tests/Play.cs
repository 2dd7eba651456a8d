// The one helper that every test shares: starts the example at a scene with fresh saved data (or
// the data already saved, for a restart), plays a player's commands and reads what was printed.
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static StringWriter log = new StringWriter();
    static string dataPath;

    public static string Log => log.ToString();

    /// Starts at scene with no saved data, as the example's start does (with a dish, as if cooking it).
    public static string New(string scene, string dish = null, string commands = "")
    {
        dataPath = Path.Combine(Path.GetTempPath(), "cooking-tests", Guid.NewGuid().ToString("N"));
        return Restart(scene, dish, commands);
    }

    /// Starts the game again at scene, keeping what was saved.
    public static string Restart(string scene, string dish = null, string commands = "")
    {
        log = new StringWriter();
        Engine.Out = log;
        Engine.Reset(dataPath);
        ChineseFoodNotificationCenter.GetInstance().RemoveAllObservers();
        Player.Start(scene, dish);
        return Do(commands);
    }

    public static string Do(string commands)
    {
        foreach (string line in commands.Split('\n')) Player.Do(line);
        return Log;
    }

    /// An object by name or by the end of its path ("a/b"), active ones first.
    public static GameObject Find(string name) => GameObject.Find(name)
        ?? Engine.Objects().Find(o => { string p = Engine.PathOf(o); return p == name || p.EndsWith("/" + name); });

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static GameData Data => DataManager.Instance.GetGameData();

    /// Asserts that the lines were printed in this order, each after the one before.
    public static void Saw(params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            int found = Log.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "not printed after position " + at + ": " + part + "\n" + Log);
            at = found + part.Length;
        }
    }

    /// Asserts that a line was never printed.
    public static void NotSaw(string part) => Assert.DoesNotContain(part, Log);
}
